/*
 * Checks sign-in fields and returns a FieldValidationResult code instead of throwing. Each method
 * tests in a fixed order (empty, length, then pattern), so the first rule that fails decides the
 * code.
 */
using System;
using System.Text.RegularExpressions;

namespace CuteProxyClient.Service.Impl
{
    public class FieldValidationServiceImpl : IFieldValidationService
    {

        private const int EMAIL_FIELD_LENGTH_MAXIMUM = 50;
        private const int PASSWORD_FIELD_LENGTH_MINIMUM = 6;
        private const int PASSWORD_FIELD_LENGTH_MAXIMUM = 50;

        #region IFieldValidationService Members

        public FieldValidationResult validateUsername(string username)
        {
            if (String.IsNullOrEmpty(username))
            {
                return FieldValidationResult.FIELD_EMPTY;
            }

            // The length cap runs before the regex, so a 51-character string returns FIELD_TOOLONG
            // even if it is a well-formed address.
            if (username.Length > EMAIL_FIELD_LENGTH_MAXIMUM)
            {
                return FieldValidationResult.FIELD_TOOLONG;
            }

            bool isMatched = Regex.IsMatch(username, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
            if (isMatched)
            {
                return FieldValidationResult.FIELD_SUCCESS;
            }
            else
            {
                return FieldValidationResult.FIELD_EMAIL_FORMAT;
            }
        }

        public FieldValidationResult validatePassword(string password)
        {
            if (String.IsNullOrEmpty(password))
            {
                return FieldValidationResult.FIELD_EMPTY;
            }

            if (password.Length < PASSWORD_FIELD_LENGTH_MINIMUM)
            {
                return FieldValidationResult.FIELD_TOOSHORT;
            }


            if (password.Length > PASSWORD_FIELD_LENGTH_MAXIMUM)
            {
                return FieldValidationResult.FIELD_TOOLONG;
            }


            // Only ASCII letters and digits pass; e.g. abc123 succeeds, while abc_123 returns
            // FIELD_CONTAIN_SPECIAL_CHARS.
            bool isMatched = Regex.IsMatch(password, @"^[0-9a-zA-Z]+$");
            if (isMatched)
            {
                return FieldValidationResult.FIELD_SUCCESS;
            }
            else
            {
                return FieldValidationResult.FIELD_CONTAIN_SPECIAL_CHARS;
            }

        }

        #endregion
    }
}
