using System;
using System.Net.Mail;

namespace CALVERENCommon.DataValidation
{
    //==============================================================================
    // Checks of what a user types for sign-in: the login name is the user's
    // e-mail address (messages and mail go to it); a password is one word of at
    // most the length of a SHA-256 hash
    //==============================================================================
    public static class DataValidation
    {
        public static bool IsUsernameValid(string szUserName)
        {
            try
            {
                if (string.IsNullOrEmpty(szUserName) || HasWhiteSpace(szUserName))
                {
                    return false;
                }
                MailAddress address = new MailAddress(szUserName);
                return string.Compare(address.Address, szUserName, true) == 0;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        public static bool IsPasswordValid(string szPassword)
        {
            return !string.IsNullOrEmpty(szPassword) && szPassword.Length <= Constants.Constants.nMaximumSHA256HashLength && !HasWhiteSpace(szPassword);
        }

        private static bool HasWhiteSpace(string szText)
        {
            foreach (char c in szText)
            {
                if (char.IsWhiteSpace(c) || char.IsControl(c))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
