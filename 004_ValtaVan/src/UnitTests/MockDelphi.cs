/*
 * A test double that keeps users in memory and answers login queries against them. The constructor
 * calls SetUp to fill the list, and LogIn counts the entries whose email and password both match.
 * Because Users can be read or replaced, any later LogIn call searches whichever list was assigned
 * last.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace UnitTests
{
    public class MockDelphi : IMockDB
    {
        List<User> _users;
        public MockDelphi()
        {
            SetUp();
        }
        public List<User> Users
        {
            get
            {
                return _users;
            }
            set
            {
                _users = value;

            }
        }
        public  void SetUp()
        {

            // A new list is built rather than added to, so calling SetUp again discards any
            // changes made through Users. The last entry never sets UserId, so it keeps the int
            // default of 0 and shares that id with the first entry.
            _users = new List<User>
            {
                 new User
                {
                    UserId = 0,
                    Name  = "Alex Sample",
                    Email = "alex.sample@company.example",
                    Password = "samplepass0",
                    Company = "Example Ltd",
                    Address = "28 St",

                },
                new User
                {
                    UserId = 1,
                    Name  = "Sam",
                    Email = "sam@company.example",
                    Password = "samplepass1",
                    Company = "Sample Corp",
                    Address = "25 St",

                },
                new User
                {
                    UserId = 2,
                    Name  = "unknow",
                    Email = "pig@company.example",
                    Password = "samplepass2",
                    Company = "Test Inc",
                    Address = "18 St",

                },
                 new User
                {
                    UserId = 3,
                    Name  = "qwerty",
                    Email = "qwerty@company.example",
                    Password = "qwerty",
                    Company = "qwerty",
                    Address = "qwerty",

                },
                new User
                {
                    Name  = "noUser",
                    Email = "noEmail@company.example",
                    Password = "noPswd",
                    Company = "noCompany",
                    Address = "noAdd",

                }
            

            };

        }

        public int LogIn(string email, string Password)
        {
            try
            {
                // The result is a count, not a flag: 0 for no match, 1 for one, and more if
                // duplicates exist. The == comparison is exact and case-sensitive, so the fourth
                // entry's email with password qwerty gives 1, while QWERTY gives 0.
                return Users.FindAll((user) => user.Email == email && user.Password == Password).Count;
            }
            catch (Exception ex)
            {
                // Returned when the search throws, for example when Users has been set to null, so
                // a caller can tell a failure apart from zero matches.
                return -1; 
            }

        }
    }
}
