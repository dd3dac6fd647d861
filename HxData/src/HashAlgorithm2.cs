/// <summary>
/// The digests PasswordHasher computes. SHA1 (also spelt Sha1) is SHA128; TCT4B and TCTNB2 fold a
/// SHA-1 digest to 4 and 2 bytes.
/// </summary>
public enum HashAlgorithm2
{
    SHA128 = 1,
    SHA1 = SHA128,
    Sha1 = SHA128,
    SHA256 = 2,
    SHA384 = 3,
    SHA512 = 4,
    TCT4B = 5,
    TCTNB2 = 6
}
