/*
 * Produces salted password hashes. A random alphanumeric string sized to the digest is digested
 * into a salt, the password plus the Base64 salt is digested, and that digest followed by the salt
 * is stored as Base64. Verification splits the stored bytes in half and repeats the second digest.
 * ComputeDigest does all the hashing and picks its function from the mutable Algorithm property,
 * so hashing and verifying need the same setting.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

public class PasswordHasher {
	private HashAlgorithm2 _type;

	public PasswordHasher(HashAlgorithm2 type) {
		_type = type;
	}

	public HashAlgorithm2 Algorithm {
		get => _type;
		set => _type = value;
	}

	public string ComputeHashBase64(string str) {
		List<byte> res = new List<byte>(ComputeDigest(str));
		return Convert.ToBase64String(res.ToArray());
	}

	/// <summary>
	///  Compare str and base64string, base64string must encoded by <see cref="HashPassword"/>.
	/// </summary>
	public bool VerifyPassword(string str, string base64String) {

		// Expects the layout from HashPasswordBytes, digest then salt, both of the digest length,
		// so the halves split exactly; e.g. SHA256 gives 64 bytes with the salt at 32..63. Invalid
		// Base64 throws FormatException.
		List<byte> base64Bytes = new List<byte>(Convert.FromBase64String(base64String));

		List<byte> extraKeyBytes = new List<byte>(base64Bytes.GetRange(base64Bytes.Count / 2, base64Bytes.Count / 2));

		List<byte> strBytes =
			new List<byte>(
				ComputeDigest(str + Convert.ToBase64String(extraKeyBytes.ToArray())));

		return (Convert.ToBase64String(strBytes.ToArray()) ==
		        Convert.ToBase64String(base64Bytes.GetRange(0, base64Bytes.Count / 2).ToArray()));
	}

	public IList<byte> ComputeDigest(string str) {
		HashAlgorithm hash;

		// UTF-16 little-endian bytes, so the digest depends on this encoding as well as on the
		// text.
		List<byte> bytes = new List<byte>(Encoding.Unicode.GetBytes(str));

		switch (Algorithm) {
			case HashAlgorithm2.SHA128:
			case HashAlgorithm2.TCT4B:
			case HashAlgorithm2.TCTNB2:
				hash = new SHA1Managed();
				break;
			case HashAlgorithm2.SHA256:
				hash = new SHA256Managed();
				break;
			case HashAlgorithm2.SHA384:
				hash = new SHA384Managed();
				break;
			case HashAlgorithm2.SHA512:
				hash = new SHA512Managed();
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}

		using (hash) {
			List<byte> res = new List<byte>(hash.ComputeHash(bytes.ToArray()));

			int sum;

			// The TCT variants fold the 20-byte SHA-1 digest. For TCT4B, res[i] becomes the sum
			// mod 256 of bytes i, i+4, i+8, i+12 and i+16, then 4 bytes remain; TCTNB2 sums every
			// second byte into 2 bytes. No later pass reads an index that an earlier pass
			// overwrote.
			switch (Algorithm) {
				case HashAlgorithm2.TCTNB2:
					for (int i = 0; i < 2; i++) {
						sum = 0;
						for (int j = 0; j < 10; j++) {
							sum += res[j * 2 + i];
						}

						res[i] = (byte) (sum % 256);
					}

					res.RemoveRange(2, res.Count - 2);
					break;
				case HashAlgorithm2.TCT4B:
					for (int i = 0; i < 4; i++) {
						sum = 0;
						for (int j = 0; j < 5; j++) {
							sum += res[j * 4 + i];
						}

						res[i] = (byte) (sum % 256);
					}

					res.RemoveRange(4, res.Count - 4);
					break;
			}


			return res;
		}
	}


	public string HashPassword(string str) {
		return Convert.ToBase64String(HashPasswordBytes(str).ToArray());
	}

	private List<byte> HashPasswordBytes(string str) {
		string keyString = GenerateRandomString();

		// First hash the random string to get the salt
		List<byte> extraKeyBytes = new List<byte>(ComputeDigest(keyString));

		// Then hash the input combined with the salt and append the salt
		List<byte> hashBytes = new List<byte>(ComputeDigest(str + Convert.ToBase64String(extraKeyBytes.ToArray())));
		hashBytes.AddRange(extraKeyBytes);

		return hashBytes;
	}

	private string GenerateRandomString() {
		int length;
		// The salt string length equals the digest size in bytes. TCT4B and TCTNB2 reach the
		// default and throw, so HashPassword fails for them.
		switch (Algorithm) {
			case HashAlgorithm2.SHA128:
				length = 20;
				break;
			case HashAlgorithm2.SHA256:
				length = 32;
				break;
			case HashAlgorithm2.SHA384:
				length = 48;
				break;
			case HashAlgorithm2.SHA512:
				length = 64;
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}

		StringBuilder sb = new StringBuilder();
		using (RandomNumberGenerator random = RandomNumberGenerator.Create()) {
			byte[] buffer = new byte[1];
			for (int i = 0; i < length; i++) {
				int val;
				do {
					random.GetBytes(buffer);
					val = buffer[0];
				} while (val >= 248);
				// e.g. byte 100 gives 38, which falls in the lowercase range: 38 + 61 = 99, which
				// is 'c'.
				val %= 62;
				if (val < 10) { // 0 - 9
					val += 48;
				} else if (val < 36) { // A - Z
					val += 55;      // += 65 - 10
				} else { // a - z
					val += 61;      // += 97 - 36
				}

				sb.Append(Convert.ToChar(val));
			}
		}

		return sb.ToString();
	}
}
