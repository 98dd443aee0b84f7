/*
 * Adds to User the two ways its fields leave the object. WriteToRegistry stores the name and
 * password through the registry singleton, and ReadFromRegistry in User.cs reads them back. Log
 * formats the profile fields as text. Both read the msz fields directly, so they see whatever
 * GetUserRecord or the property setters last put there.
 */
using System;
using System.Text;

namespace CALVERENCommon.CommonData
{
    //==============================================================================
    // User: what sign-in and the account page need of it
    //==============================================================================
    public partial class User
    {
        //===========================================================================
        // Keep the user's name and password as the signed-in user, for
        // ReadFromRegistry to give back
        //===========================================================================
        public bool WriteToRegistry()
        {
            // Both setters run before their results are combined, so the password is still written
            // when the username write fails. The method reports true only when both succeed.
            bool bUserName = CALVERENRegistry.CALVERENRegistry.Instance.SetUsername(mszUserName);
            bool bPassword = CALVERENRegistry.CALVERENRegistry.Instance.SetPassword(mszPassword);
            return bUserName && bPassword;
        }

        //===========================================================================
        // The user's details as lines for the web service's log (the password
        // left out)
        //===========================================================================
        public string Log
        {
            get
            {
                StringBuilder log = new StringBuilder();
                // Each field goes on its own "Label: value" line in a fixed order; mszPassword is
                // never added.
                log.AppendLine("UserName: " + mszUserName);
                log.AppendLine("RealName: " + mszRealName);
                log.AppendLine("Access: " + mszAccess);
                log.AppendLine("Company: " + mszCompany);
                log.AppendLine("AddressLine1: " + mszAddressLine1);
                log.AppendLine("AddressLine2: " + mszAddressLine2);
                log.AppendLine("PostCode: " + mszPostCode);
                log.AppendLine("County: " + mszCounty);
                log.AppendLine("Country: " + mszCountry);
                log.AppendLine("Telephone: " + mszTelephone);
                log.AppendLine("Mobile: " + mszMobile);
                log.AppendLine("EcertCount: " + mszEcertCount);
                log.AppendLine("Privilege: " + mszPrivilege);
                log.AppendLine("Notification: " + mszNotification);
                // The last field uses Append rather than AppendLine, so the text has no trailing
                // line break.
                log.Append("MarketingNotification: " + mszMarketingNotification);
                return log.ToString();
            }
        }
    }
}
