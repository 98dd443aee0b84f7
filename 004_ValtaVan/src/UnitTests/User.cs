/*
 * Holds one user's id, name, email, password, company and address in six plain get/set properties
 * over private fields. Values are stored and returned exactly as assigned, with no checks. Until
 * they are set, UserId is 0 and the strings are null.
 */
using System.Management;
using CALVERENCommon.CommonData;

namespace UnitTests
{
    public class User
    {
        private int m_int_UserId;
        private string m_string_Name;
        private string m_string_Email;
        private string m_string_Password;
        private string m_string_Company;
        private string m_string_Address;

        public User()
        {
        }

        public int UserId
        {
            get { return m_int_UserId; }
            set { m_int_UserId = value; }
        }

        public string Name
        {
            get { return m_string_Name; }
            set { m_string_Name = value; }
        }

        public string Email
        {
            get { return m_string_Email; }
            set { m_string_Email = value; }
        }

        public string Password
        {
            get { return m_string_Password; }
            set { m_string_Password = value; }
        }

        public string Company
        {
            get { return m_string_Company; }
            set { m_string_Company = value; }
        }

        public string Address
        {
            get { return m_string_Address; }
            set { m_string_Address = value; }
        }
    }
}
