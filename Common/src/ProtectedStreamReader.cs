/*
 * Decrypts a protected stream into a MemoryStream and, when the DES key is not embedded, checks an
 * RSA SHA-1 signature over the result. DecryptStream reads a header, optionally XOR-masked, that
 * holds the IV, the key or its length, and the signature. It then hands a DES CryptoStream and the
 * MemoryStream to StreamUtility.pg. Without an embedded key, the DES key and the RSA public key
 * both come from the executing assembly's public key, parsed by ParseKeyBlob.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

internal sealed class ProtectedStreamReader
{
    private const int bytesInKeyModulus = 128;
    private const int bytesInHalfModulus = 64;
    private const int bytesInKeyExponent = 4;

    /// <summary>
    /// Eight bytes is the magic's offset in a bare blob, the span skipped past the magic to reach
    /// the exponent, and the mask length; 20 is the magic's offset in a 160-byte strong-name key.
    /// </summary>
    private const int messageSignatureHeaderLength = 8;
    private const int strongNameSignatureHeaderSize = 20;
    private const int publicKeyHeaderLength = 4;

    //Private key RSA2 blob header
    private static Byte[] keyBlobHeader = new Byte[publicKeyHeaderLength];

    //Public key RSA1 blob header
    private static Byte[] publicKeyBlobHeader = new Byte[publicKeyHeaderLength];

    static ProtectedStreamReader()
    {
        keyBlobHeader[3] = (Byte)'2';
        publicKeyBlobHeader[3] = (Byte)'1';

        keyBlobHeader[2] = (Byte)'A';
        publicKeyBlobHeader[2] = (Byte)'A';

        keyBlobHeader[1] = (Byte)'S';
        publicKeyBlobHeader[1] = (Byte)'S';

        keyBlobHeader[0] = (Byte)'R';
        publicKeyBlobHeader[0] = (Byte)'R';
    }

    public static MemoryStream DecryptStream(Stream source)
    {
        BinaryReader binaryReader = new BinaryReader(source);
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        // The stream holds a masked flag, a UInt16 header length and the header bytes, then an
        // 8-byte mask only when masked, then DES ciphertext to the end.
        bool isMasked = binaryReader.ReadBoolean();
        ushort headerLength = binaryReader.ReadUInt16();
        Byte[] header = new Byte[headerLength];
        binaryReader.Read(header, 0, headerLength);
        if (isMasked)
        {
            byte[] mask = new byte[messageSignatureHeaderLength];
            binaryReader.Read(mask, 0, messageSignatureHeaderLength);
            // The mask repeats every 8 bytes, so header byte 9 is XORed with mask byte 1.
            for (int i = 0; i < headerLength; i++)
            {
                header[i] = (byte)(header[i] ^ mask[i % messageSignatureHeaderLength]);
            }
        }
        BinaryReader headerReader = new BinaryReader(new MemoryStream(header, false));
        headerReader.ReadString();
        byte ivLength = headerReader.ReadByte();
        Byte[] iv = new Byte[ivLength];
        headerReader.Read(iv, 0, ivLength);
        des.IV = iv;
        bool hasKey = headerReader.ReadBoolean();
        // keyLength is read even without a key, because it sizes the bytes later copied from the
        // public key.
        byte keyLength = headerReader.ReadByte();
        Byte[] rgbKey = new Byte[keyLength];
        if (hasKey)
        {
            headerReader.Read(rgbKey, 0, keyLength);
        }
        RSACryptoServiceProvider rSACryptoServiceProvider = null;
        int signatureLength = headerReader.ReadInt32();
        Byte[] rgbSignature = new Byte[signatureLength];
        CryptoStream cryptoStream = null;
        headerReader.Read(rgbSignature, 0, signatureLength);
        if (!hasKey)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = executingAssembly.GetName();
            byte[] publicKey = assemblyName.GetPublicKey();
            if (publicKey == null || publicKey.Length != 160)
            {
                throw new InvalidOperationException();
            }
            // Key bytes are copied from offset 12 of the public key, and byte 5 gets its top bit
            // set, so 0x12 becomes 0x92.
            Buffer.BlockCopy(publicKey, 12, rgbKey, 0, keyLength);
            rgbKey[5] |= 0x80;
            rSACryptoServiceProvider = new RSACryptoServiceProvider();
            rSACryptoServiceProvider.ImportParameters(ParseKeyBlob(publicKey));
        }
        des.Key = rgbKey;
        MemoryStream memoryStream = new MemoryStream();
        // Decryption continues in the source stream right after the header and any mask.
        cryptoStream = new CryptoStream(binaryReader.BaseStream, des.CreateDecryptor(), CryptoStreamMode.Read);
        try
        {
            StreamUtility.pg(cryptoStream, memoryStream);
        }
        finally
        {
            if (cryptoStream != null)
            {
                cryptoStream.Dispose();
            }
        }

        // Only a key derived from the assembly triggers signature verification; a key carried in
        // the header skips it.
        if (rSACryptoServiceProvider != null)
        {
            memoryStream.Position = 0L;
            if (!VerifySignature(rSACryptoServiceProvider, memoryStream, rgbSignature))
            {
                throw new InvalidOperationException();
            }
        }
        memoryStream.Position = 0L;
        return memoryStream;
    }

    /// <summary>
    /// Returns null rather than throwing when offset + count runs past the source, as with offset
    /// 156 and count 8 on 160 bytes.
    /// </summary>
    private static Byte[] ReadSlice(Byte[] source, int offset, int count)
    {
        if (source == null || source.Length < offset + count)
        {
            return null;
        }
        Byte[] slice = new Byte[count];
        System.Array.Copy(source, offset, slice, 0, count);
        return slice;
    }

    /// <summary>
    /// A 160-byte blob is read as a public key with its magic at 20, and any other length as a
    /// private blob with its magic at 8; each little-endian part is reversed into the big-endian
    /// order of RSAParameters.
    /// </summary>
    private static RSAParameters ParseKeyBlob(Byte[] blob)
    {
        bool isStrongNameKey = blob.Length == 160;
        if (isStrongNameKey && !MatchesHeader(blob, publicKeyBlobHeader, strongNameSignatureHeaderSize))
        {
            return default(RSAParameters);
        }
        if (!isStrongNameKey && !MatchesHeader(blob, keyBlobHeader, messageSignatureHeaderLength))
        {
            return default(RSAParameters);
        }
        RSAParameters result = new RSAParameters();
        int offset = isStrongNameKey ? strongNameSignatureHeaderSize : messageSignatureHeaderLength;
        // For a public key the exponent starts at 28 and the modulus fills bytes 32 to 159, ending
        // exactly at byte 160.
        offset += messageSignatureHeaderLength;
        int length = bytesInKeyExponent;
        result.Exponent = ReadSlice(blob, offset, length);
        Array.Reverse(result.Exponent);
        offset += length;
        length = bytesInKeyModulus;
        result.Modulus = ReadSlice(blob, offset, length);
        Array.Reverse(result.Modulus);
        if (isStrongNameKey)
        {
            //Public Key only
            return result;
        }
        // In a private blob P starts at 148; P, Q, DP, DQ and InverseQ take 64 bytes each, and D
        // ends at 596.
        offset += length;
        length = bytesInHalfModulus;
        result.P = ReadSlice(blob, offset, length);
        Array.Reverse(result.P);
        offset += length;
        length = bytesInHalfModulus;
        result.Q = ReadSlice(blob, offset, length);
        Array.Reverse(result.Q);
        offset += length;
        length = bytesInHalfModulus;
        result.DP = ReadSlice(blob, offset, length);
        Array.Reverse(result.DP);
        offset += length;
        length = bytesInHalfModulus;
        result.DQ = ReadSlice(blob, offset, length);
        Array.Reverse(result.DQ);
        offset += length;
        length = bytesInHalfModulus;
        result.InverseQ = ReadSlice(blob, offset, length);
        Array.Reverse(result.InverseQ);
        offset += length;
        length = bytesInKeyModulus;
        result.D = ReadSlice(blob, offset, length);
        Array.Reverse(result.D);
        return result;
    }

    /// <summary>
    /// Returns true only if every header byte equals the blob byte at offset + index; the loop
    /// stops at the first mismatch.
    /// </summary>
    private static bool MatchesHeader(Byte[] blob, Byte[] header, int offset)
    {
        int index = 0;
        Byte actual = 0;
        Byte expected = 0;
        while (index < header.Length && (actual = blob[index + offset]) == (expected = header[index]))
        {
            index++;
        }
        return !(index < header.Length || actual != expected);
    }

    /// <summary>
    /// Hashes from the stream's current position to its end, which is why DecryptStream rewinds the
    /// stream first.
    /// </summary>
    private static bool VerifySignature(RSACryptoServiceProvider rsa, Stream data, Byte[] signature)
    {
        SHA1CryptoServiceProvider sHA1CryptoServiceProvider = new SHA1CryptoServiceProvider();
        Byte[] rgbHash = sHA1CryptoServiceProvider.ComputeHash(data);
        string str = new string('S', 1);
        str += 'H';
        str += 'A';
        str += '1';
        return rsa.VerifyHash(rgbHash, CryptoConfig.MapNameToOID(str), signature);
    }
}
