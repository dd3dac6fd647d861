/*
 * Reads a stream laid out as a boolean flag, a length-prefixed header that may be XOR-masked with
 * an 8-byte mask, and then a DES-encrypted payload. The header yields a discarded string, the IV,
 * an optional embedded key and a signature. When no key is embedded, the DES key is taken from the
 * executing assembly's 160-byte public key. RSA parameters built from that same key then check a
 * SHA-1 signature over the decrypted output. The result is a MemoryStream rewound to position 0.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

internal sealed class LicenseVerifier2
{
    /// <summary>
    /// Offset of the four-byte marker in a key blob whose length is not 160; fields are read
    /// starting 8 bytes past it.
    /// </summary>
    private const int HeaderKeyLength = 8;
    /// <summary>
    /// Offset of the marker in a 160-byte public key, so the exponent starts at 20 + 8 = 28 and the
    /// 128-byte modulus fills bytes 32 through 159.
    /// </summary>
    private const int SignatureKeyLength = 20;
    private const int ExponentLength = 4;

    /// <summary>
    /// Marker that must appear at offset 20 of a 160-byte key, or ImportParameters returns empty
    /// parameters.
    /// </summary>
    private static byte[] s_exponentPublic = new byte[ExponentLength] { 0x52, 0x53, 0x41, (byte)49 };
    /// <summary>
    /// Marker that must appear at offset 8 of a key blob of any other length.
    /// </summary>
    private static byte[] s_exponentPrivate = new byte[ExponentLength] { 0x52, 0x53, 0x41, (byte)50 };

    /// <summary>
    /// Decrypts the specified stream and optionally verifies the decrypted
    /// data.
    /// </summary>
    /// <param name="stream">The stream containing the data.</param>
    /// <returns>The decrypted data.</returns>
    /// <exception cref="InvalidOperationException">Cannot decrypt or verify the data in the stream.</exception>
    public static MemoryStream DecryptToMemory(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        DESCryptoServiceProvider cryptoService = new DESCryptoServiceProvider();

        bool isHeaderMasked = reader.ReadBoolean();
        // The header length is an unsigned 16-bit value, so the header holds at most 65535 bytes.
        int headerLength = reader.ReadUInt16();
        byte[] header = new byte[headerLength];
        reader.Read(header, 0, headerLength);

        if (isHeaderMasked)
        {
            // The mask follows the header bytes in the stream, so it is read only after the
            // still-masked header.
            byte[] mask = new byte[8];
            reader.Read(mask, 0, 8);
            for (int i = 0; i < headerLength; i++)
            {
                // The mask repeats every 8 bytes; for example, header byte 9 is XORed with
                // mask[1].
                header[i] = (byte)(header[i] ^ mask[i % 8]);
            }
        }

        BinaryReader headerReader = new BinaryReader(new MemoryStream(header, false));
        // The leading length-prefixed string is read only to move past it to the IV.
        headerReader.ReadString();

        // The IV length fits in one byte; DES needs an 8-byte IV, and assigning any other size
        // throws.
        int ivLength = headerReader.ReadByte();
        byte[] iv = new byte[ivLength];
        headerReader.Read(iv, 0, ivLength);
        cryptoService.IV = iv;

        bool hasEmbeddedKey = headerReader.ReadBoolean();
        // The key length is read even when no key is embedded, because it also sets how many
        // public-key bytes are copied below.
        int keyLength = headerReader.ReadByte();
        byte[] key = new byte[keyLength];
        if (hasEmbeddedKey)
        {
            headerReader.Read(key, 0, keyLength);
        }

        RSACryptoServiceProvider rsaService = null;
        // The signature is read in both cases so the header is fully consumed, but it is checked
        // only when the key comes from the assembly.
        int signatureLength = headerReader.ReadInt32();
        byte[] signature = new byte[signatureLength];
        headerReader.Read(signature, 0, signatureLength);

        if (!hasEmbeddedKey)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = assembly.GetName();
            byte[] publicKey = assemblyName.GetPublicKey();
            // An assembly that has no public key, or one whose key is not 160 bytes, cannot supply
            // the DES key.
            if (publicKey == null || publicKey.Length != 160)
            {
                throw new InvalidOperationException();
            }

            // The DES key bytes start at offset 12 of the public key; a keyLength above 148 would
            // run past its end.
            Buffer.BlockCopy(publicKey, 12, key, 0, keyLength);
            // Sets the top bit of key byte 5, so the DES key differs from the raw public-key bytes
            // at that position.
            key[5] |= 128;
            rsaService = new RSACryptoServiceProvider();
            rsaService.ImportParameters(ImportParameters(publicKey));
        }

        cryptoService.Key = key;
        MemoryStream output = new MemoryStream();
        // The payload is read from wherever the header parsing left the underlying stream, which
        // is just after the header or just after the mask.
        using (CryptoStream cryptoStream = new CryptoStream(reader.BaseStream, cryptoService.CreateDecryptor(), CryptoStreamMode.Read))
        {
            StreamUtility.CopyStream(cryptoStream, output);
        }

        // rsaService is set only in the assembly-key path, so data with an embedded key is
        // returned without any signature check.
        if (rsaService != null)
        {
            // Rewinds so that Verify hashes the whole decrypted output.
            output.Position = 0L;
            if (!Verify(rsaService, output, signature))
            {
                throw new InvalidOperationException();
            }
        }

        // Rewinds again because hashing during Verify moved the position to the end.
        output.Position = 0L;
        return output;
    }

    /// <summary>
    /// Truncates the input byte array.
    /// </summary>
    /// <param name="source">The source byte array.</param>
    /// <param name="sourceIndex">Index of the source.</param>
    /// <param name="destinationLength">Length of the destination.</param>
    /// <returns>The truncated byte array.</returns>
    private static byte[] TruncateByteArray(byte[] source, int sourceIndex, int destinationLength)
    {
        // Returns null when the requested range runs past the end; for example, a 160-byte source
        // with index 158 and length 4.
        if (source == null || source.Length < sourceIndex + destinationLength)
        {
            return null;
        }

        byte[] destination = new byte[destinationLength];
        Array.Copy(source, sourceIndex, destination, 0, destinationLength);

        return destination;
    }

    /// <summary>
    /// Imports the parameters.
    /// </summary>
    /// <param name="source">The source byte array.</param>
    /// <returns>The RSA encryption parameters.</returns>
    private static RSAParameters ImportParameters(byte[] source)
    {
        // A length of exactly 160 selects the public layout; every other length is parsed as a
        // private blob.
        bool bPublicKey = source.Length == 160;

        if (bPublicKey && !CompareArrays(source, s_exponentPublic, SignatureKeyLength))
        {
            return new RSAParameters();
        }

        if (!bPublicKey && !CompareArrays(source, s_exponentPrivate, HeaderKeyLength))
        {
            return new RSAParameters();
        }

        RSAParameters rsaParameters = new RSAParameters();
        // In the private layout the offsets run like this: exponent at 16, modulus at 20, P at
        // 148, Q at 212, DP at 276, DQ at 340, InverseQ at 404 and D at 468, which needs 596 bytes
        // in all.
        int index = bPublicKey ? SignatureKeyLength : HeaderKeyLength;
        index += 8;
        int length = ExponentLength;

        rsaParameters.Exponent = TruncateByteArray(source, index, length);
        // The blob stores each field least-significant byte first, while RSAParameters expects
        // big-endian values, so each field is reversed after extraction.
        Array.Reverse(rsaParameters.Exponent);
        index += length;

        length = 128;

        rsaParameters.Modulus = TruncateByteArray(source, index, length);
        Array.Reverse(rsaParameters.Modulus);
        if (!bPublicKey)
        {
            index += length;

            length = 64;

            rsaParameters.P = TruncateByteArray(source, index, length);
            Array.Reverse(rsaParameters.P);
            index += length;

            length = 64;

            rsaParameters.Q = TruncateByteArray(source, index, length);
            Array.Reverse(rsaParameters.Q);
            index += length;

            length = 64;

            rsaParameters.DP = TruncateByteArray(source, index, length);
            Array.Reverse(rsaParameters.DP);
            index += length;

            length = 64;

            rsaParameters.DQ = TruncateByteArray(source, index, length);
            Array.Reverse(rsaParameters.DQ);
            index += length;

            length = 64;

            rsaParameters.InverseQ = TruncateByteArray(source, index, length);
            Array.Reverse(rsaParameters.InverseQ);
            index += length;

            length = 128;

            rsaParameters.D = TruncateByteArray(source, index, length);
            Array.Reverse(rsaParameters.D);
        }

        return rsaParameters;
    }

    /// <summary>
    /// Compares the arrays.
    /// </summary>
    /// <param name="source">The source byte array.</param>
    /// <param name="reference">The reference byte array.</param>
    /// <param name="startIndex">The start index of the source array.</param>
    /// <returns>True if the arrays are identical, otherwise false.</returns>
    private static bool CompareArrays(byte[] source, byte[] reference, int startIndex)
    {
        // Compares reference.Length bytes starting at startIndex, so the source must reach at
        // least startIndex + 4 bytes or indexing throws.
        for (int i = 0; i < reference.Length; i++)
        {
            if (source[i + startIndex] != reference[i])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Verifies the specified stream.
    /// </summary>
    /// <param name="service">The RSA encryption parameters.</param>
    /// <param name="stream">The data stream.</param>
    /// <param name="signature">The signature.</param>
    /// <returns>True if the data is verified to originate from the private key holder, false otherwise.</returns>
    private static bool Verify(RSACryptoServiceProvider service, Stream stream, byte[] signature)
    {
        SHA1CryptoServiceProvider hashAlgorithm = new SHA1CryptoServiceProvider();
        // ComputeHash reads from the current position to the end of the stream, which is why the
        // caller rewinds first.
        byte[] hash = hashAlgorithm.ComputeHash(stream);
        // Builds the hash algorithm name, which MapNameToOID turns into the OID that VerifyHash
        // needs to match the SHA-1 hash computed above.
        string guid = new string('S', 1) + 'H' + 'A' + '1';

        // A false result makes DecryptToMemory throw InvalidOperationException.
        return service.VerifyHash(hash, CryptoConfig.MapNameToOID(guid), signature);
    }
}
