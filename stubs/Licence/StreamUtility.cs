using System.IO;

// Stand-in for the protector runtime's stream helper that LicenseVerifier2 calls: it copies one
// stream into another. (The protected resources it would serve are not in this build.)
internal static class StreamUtility
{
    public static void CopyStream(Stream input, Stream output)
    {
        input.CopyTo(output);
    }
}
