using KREG.Services;
using Xunit;

namespace KREG.Tests.Services;

public class EncryptionServiceTests
{
    [Fact]
    public void Decrypt_ReversesEncrypt()
    {
        var encrypted = new EncryptionService().Encrypt("kreg_användare");

        Assert.NotEqual("kreg_användare", encrypted);
        Assert.Equal("kreg_användare", new EncryptionService().Decrypt(encrypted));
    }
}
