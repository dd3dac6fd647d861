/*
 * Encrypts and decrypts text symmetrically: the text is UTF-16 encoded, run through a Rijndael
 * transform with the stored key and IV, and carried as Base64. Each call builds and disposes its
 * own RijndaelManaged and streams, so an instance holds only the key and IV bytes. Decrypt expects
 * Base64 produced by Encrypt with the same key and IV texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;

public class RijndaelCipher
{
	private List<byte> _key;
	private List<byte> _iv;

	/// <summary>
	/// The key and the IV are the SHA-256 digests of the two texts (UTF-16); the IV takes the first
	/// 16 bytes, the cipher's block size.
	/// </summary>
	public RijndaelCipher(string key, string iv)
	{
		using (SHA256 sha = SHA256.Create())
		{
			_key = new List<byte>(sha.ComputeHash(Encoding.Unicode.GetBytes(key)));
			_iv = new List<byte>(sha.ComputeHash(Encoding.Unicode.GetBytes(iv)).Take(16));
		}
	}

	public string Encrypt(string plainText)
	{
		var bytes = Encoding.Unicode.GetBytes(plainText);
		byte[] cipherText;
		MemoryStream tempMemoryStream = null;
		CryptoStream tempCryptoStream = null;
		ICryptoTransform tempICryptoTransform = null;

		using (RijndaelManaged tempRijndaelManaged = new RijndaelManaged())
		{
			try
			{
				// The 32-byte key selects a 256-bit key, with RijndaelManaged's default 128-bit
				// block, CBC mode and PKCS7 padding.
				tempICryptoTransform = tempRijndaelManaged.CreateEncryptor(Key, IV);
				tempMemoryStream = new MemoryStream();
				tempCryptoStream = new CryptoStream(tempMemoryStream, tempICryptoTransform, CryptoStreamMode.Write);
				tempCryptoStream.Write(bytes, 0, bytes.Length);
				// FlushFinalBlock writes the padded last block; without it ToArray would lack the
				// final bytes.
				tempCryptoStream.FlushFinalBlock();
				cipherText = tempMemoryStream.ToArray();
				tempCryptoStream.Close();
				tempMemoryStream.Close();
			}
			finally
			{
				if (tempCryptoStream != null) tempCryptoStream.Dispose();
				if (tempMemoryStream != null) tempMemoryStream.Dispose();
				if (tempICryptoTransform != null) tempICryptoTransform.Dispose();
				tempRijndaelManaged.Clear();
			}
		}

		return Convert.ToBase64String(cipherText);
	}

	public string Decrypt(string cipherText)
	{
		var cipherBytes = Convert.FromBase64String(cipherText);
		byte[] plainBytes;
		MemoryStream tempMemoryStream = null;
		CryptoStream tempCryptoStream = null;
		ICryptoTransform tempICryptoTransform = null;

		int resultCipherBytes;
		using (RijndaelManaged tempRijndaelManaged = new RijndaelManaged())
		{
			try
			{
				tempICryptoTransform = tempRijndaelManaged.CreateDecryptor(Key, IV);
				tempMemoryStream = new MemoryStream(cipherBytes);
				// Removing padding leaves the plaintext shorter than the ciphertext, so a buffer
				// of cipherBytes.Length holds it.
				plainBytes = new byte[cipherBytes.Length];
				tempCryptoStream = new CryptoStream(tempMemoryStream, tempICryptoTransform, CryptoStreamMode.Read);
				resultCipherBytes = tempCryptoStream.Read(plainBytes, 0, cipherBytes.Length);
				tempCryptoStream.Close();
				tempMemoryStream.Close();
			}
			finally
			{
				if (tempCryptoStream != null) tempCryptoStream.Dispose();
				if (tempMemoryStream != null) tempMemoryStream.Dispose();
				if (tempICryptoTransform != null) tempICryptoTransform.Dispose();
				tempRijndaelManaged.Clear();
			}
		}

		var readBuffer = new List<byte>(plainBytes);
		// The count read trims the buffer. For example, four characters give 8 UTF-16 bytes and
		// encrypt to one 16-byte block; decrypting reads 8, and GetRange keeps those 8.
		return Encoding.Unicode.GetString(readBuffer.GetRange(0, resultCipherBytes).ToArray());
	}

	private byte[] Key
	{
		get
		{
			// ToArray hands each transform a new copy, so the stored key bytes are not shared with
			// it.
			return _key.ToArray();
		}
	}

	private byte[] IV
	{
		get
		{
			return _iv.ToArray();
		}
	}
}
