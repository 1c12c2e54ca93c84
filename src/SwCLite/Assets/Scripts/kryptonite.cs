/*
 * Encrypts text with AES to Base64 and decrypts it back. Both directions build a new Aes from the
 * same key and IV, so decode only reverses strings that encode produced.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

//the savefile is kept encrypted in PlayerPrefs
[Serializable]
public class kryptonite {

	private string kljuc = "SWC_savefile_kryptonite";

	public virtual string encode(string txt) {
		using (Aes aes = MakeAes()) {
			byte[] data = Encoding.UTF8.GetBytes(txt);
			byte[] sifra = aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
			return Convert.ToBase64String(sifra);
		}
	}

	public virtual string decode(string txt) {
		using (Aes aes = MakeAes()) {
			byte[] sifra = Convert.FromBase64String(txt);
			byte[] data = aes.CreateDecryptor().TransformFinalBlock(sifra, 0, sifra.Length);
			return Encoding.UTF8.GetString(data);
		}
	}

	private Aes MakeAes() {
		// The SHA-256 hash gives a 32-byte key, and the MD5 hash of that gives the 16-byte IV.
		byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(kljuc));
		Aes aes = Aes.Create();
		aes.Key = hash;
		aes.IV = MD5.HashData(hash);
		return aes;
	}
}
