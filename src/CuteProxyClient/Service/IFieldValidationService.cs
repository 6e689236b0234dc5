/*
 * Checks a username or password string and reports a FieldValidationResult.
 */
using System;

namespace CuteProxyClient.Service
{
    public interface IFieldValidationService
    {
        FieldValidationResult validateUsername(String username);
        FieldValidationResult validatePassword(String password);
    }
}
