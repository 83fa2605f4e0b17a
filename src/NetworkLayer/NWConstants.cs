/*
 * Exposes one static readonly string under the name TOTPSecretKey.
 */
namespace NetworkLayer
{
    public class NWConstants
    {
        public static readonly string TOTPSecretKey = "TOTP_SECRET_PLACEHOLDER";
    }
}
