/*
 * Single-method login contract taking an email and a password and returning an int; implementers
 * decide what the int means.
 */
using System.Data.OleDb;

namespace UnitTests
{
    public interface IMockDB
    {
        int LogIn(string email, string Password);
    }
}
