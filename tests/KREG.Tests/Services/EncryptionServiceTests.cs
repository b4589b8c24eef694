/*
 * Checks that decrypting the AdwUserId held in the default KregSettings gives back "test".
 */
using KREG.Common.Settings;
using KREG.Services;
using Xunit;

namespace KREG.Tests.Services;

public class EncryptionServiceTests
{
    [Fact]
    public void Decrypt_GivesBackTheCredentialStoredEncryptedInAppConfig()
    {
        Assert.Equal("test", new EncryptionService().Decrypt(new KregSettings().AdwUserId));
    }
}
