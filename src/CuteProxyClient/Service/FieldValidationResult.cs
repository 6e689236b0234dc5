/*
 * Outcomes of a username or password check; FIELD_SUCCESS is the only passing value.
 */
namespace CuteProxyClient.Service
{
    public enum FieldValidationResult
    {
        FIELD_SUCCESS,
        FIELD_EMPTY,
        FIELD_TOOSHORT,
        FIELD_TOOLONG,
        FIELD_EMAIL_FORMAT,
        FIELD_CONTAIN_SPECIAL_CHARS
    }
}
