// Replacement of the ZDatabase storage library that src/Save.cs wraps: each value is kept
// AES-encrypted, base64, in PlayerPrefs.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class ZDatabase {
	static ZDatabase _Instance;
	public static ZDatabase instance { get { return _Instance ??= new ZDatabase(); } }
	
	static readonly byte[] KEY = SHA256.HashData(Encoding.UTF8.GetBytes("ZDatabase key"));
	static readonly byte[] IV = MD5.HashData(KEY);
	// Throws on bytes that are not UTF-8, so a bad value fails to read.
	static readonly UTF8Encoding UTF8 = new UTF8Encoding(false, true);
	
	readonly Aes _Aes = Aes.Create();
	
	ZDatabase() {
		_Aes.Key = KEY;
	}
	
	public void WriteEnc(string key, object val) {
		byte[] data = UTF8.GetBytes(Convert.ToString(val));
		PlayerPrefs.SetString(key, Convert.ToBase64String(_Aes.EncryptCbc(data, IV)));
	}
	
	/// <summary>
	/// Null for a missing key; throws for a value that cannot be decrypted.
	/// </summary>
	public string ReadEncString(string key) {
		if (!PlayerPrefs.HasKey(key)) {
			return null;
		}
		return UTF8.GetString(_Aes.DecryptCbc(Convert.FromBase64String(PlayerPrefs.GetString(key)), IV));
	}
	
	public int ReadEncInt(string key, int defaultValue) {
		string val = ReadEncString(key);
		return val == null ? defaultValue : int.Parse(val);
	}
	
	public bool ReadEncBool(string key, bool defaultValue) {
		string val = ReadEncString(key);
		return val == null ? defaultValue : bool.Parse(val);
	}
}
