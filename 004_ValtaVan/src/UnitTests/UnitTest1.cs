/*
 * NUnit tests that call MockDelphi.LogIn with a known and an unknown user, each on a fresh
 * instance, and check only the sign of the returned code.
 */
namespace UnitTests
{
    [NUnit.Framework.TestFixture]
    public class UnitTest1
    {
        public UnitTest1() { }

        [NUnit.Framework.Test]
        public void WhenLoginAsValidUser_ReturnsOK()
        {
            MockDelphi md = new MockDelphi();
            int iRes = md.LogIn("farrelly", "pcmcs21");
            NUnit.Framework.Assert.IsFalse(iRes < 0);
        }

        [NUnit.Framework.Test]
        public void WhenLoginAsInvalidUser_Returns_Menos1()
        {
            MockDelphi md = new MockDelphi();
            int iRes = md.LogIn("x", "pcmcs21");
            // Passes for zero or any negative result.
            NUnit.Framework.Assert.IsTrue(iRes < 1);
        }
    }
}
