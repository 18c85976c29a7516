using Drabera.Logic;
using Xunit;

namespace Drabera.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void EncryptedTextDecryptsWithTheSameToken()
        {
            var data = Utility.EncryptData("token-1", "line1\nسلام");
            Assert.NotEqual("line1\nسلام", data);
            Assert.Equal("line1\nسلام", Utility.DecryptData("token-1", data));
        }
    }
}
