/*
 * Collects general helpers behind a lazily created shared instance: clamping, path string edits,
 * text and byte file I/O that creates missing parent folders, and MD5 hex digests. It also defines
 * a packed-file layout through Header, an 8-byte length followed by a 256-byte tag field.
 * AddFileHead writes that header in front of a file's bytes. ReMoveHead parses a header from an
 * in-memory byte array and returns the input unchanged whenever the parsed values do not check
 * out.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class ITools
{
	static ITools _instance = null;
	/// <summary>
	/// Created on first read and reused afterwards; the class holds no other state, so every caller
	/// shares the same object.
	/// </summary>
	public static ITools Ins
	{
		get
		{
			if (null == _instance)
			{
				_instance = new ITools();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Returns min when cur is below it, else max when cur is above it, else cur; for example
	/// Clamplong(15, 0, 10) gives 10.
	/// </summary>
	public long Clamplong(long cur, long min, long max)
	{
		if (cur < min)
		{
			return min;
		}

		if (cur > max)
		{
			return max;
		}

		return cur;
	}

	public string GetDirectoryName(string fileName)
	{
		// Keeps everything before the last '/', without the slash, so "a/b/c.txt" gives "a/b";
		// backslashes are not treated as separators, and a name with no '/' makes Substring throw.
		return fileName.Substring(0, fileName.LastIndexOf('/'));
	}

	//重命名文件名
	public string ReNameFileName(string filepath, string newName)
	{
		//得到文件名称
		string fileName = Path.GetFileNameWithoutExtension(filepath);
		//得到所在路径
		int pos = filepath.LastIndexOf(fileName + Path.GetExtension(filepath));
		// Cuts at the last occurrence of name plus extension and puts newName there, keeping the
		// original extension: ("dir/a.png", "b") gives "dir/b.png".
		string path = filepath.Substring(0, pos) + newName + Path.GetExtension(filepath);
		return path;
	}

	public string LoadTxtFile(string fileName)
	{
		// A missing file yields an empty string rather than an exception.
		if (File.Exists(fileName))
		{
			using (StreamReader sr = File.OpenText(fileName))//打开文件
			{
				return sr.ReadToEnd();//把文本流到尾部
			}
		}
		return string.Empty;
	}

	public void SaveBytes(string filePath, byte[] buffer)
	{
		if (!Directory.Exists(Path.GetDirectoryName(filePath)))
		{
			Directory.CreateDirectory(Path.GetDirectoryName(filePath));
		}

		// FileMode.Create truncates an existing file, and BinaryWriter.Write(byte[]) writes the
		// raw bytes with no length prefix, so the file holds exactly buffer.
		using (FileStream fs = new FileStream(filePath, FileMode.Create))
		{
			using (BinaryWriter bw = new BinaryWriter(fs))
			{
				bw.Write(buffer);
				bw.Flush();
				bw.Close();
			}
			fs.Close();
		}
	}

	public void SaveFileByUTF8(string filePath, string msg)
	{
		if (!Directory.Exists(Path.GetDirectoryName(filePath)))
		{
			Directory.CreateDirectory(Path.GetDirectoryName(filePath));
		}

		// GetBytes emits no byte-order mark, so the file starts directly with the text's UTF-8
		// bytes.
		byte[] buffer = new UTF8Encoding().GetBytes(msg);

		using (FileStream fs = new FileStream(filePath, FileMode.Create))
		{
			using (BinaryWriter bw = new BinaryWriter(fs))
			{
				bw.Write(buffer);
				bw.Flush();
				bw.Close();
			}
			fs.Close();
		}
	}

	public void CopyFile(string from, string to)
	{
		if (!Directory.Exists(Path.GetDirectoryName(to)))
		{
			Directory.CreateDirectory(Path.GetDirectoryName(to));
		}

		// The true flag overwrites an existing target instead of throwing.
		File.Copy(from, to, true);
	}

	public string GetMD5FromPath(string fileName, bool islower = true)
	{
		// FileMode.Open throws if the file does not exist.
		using (FileStream file = new FileStream(fileName, FileMode.Open))
		{
			MD5 md5 = new MD5CryptoServiceProvider();
			byte[] retVal = md5.ComputeHash(file);
			StringBuilder rt = new StringBuilder();

			// Each of the 16 hash bytes becomes two hex digits, giving a 32-character string;
			// islower picks the x2 or X2 casing.
			for (int i = 0; i < retVal.Length; i++)
			{
				if (islower)
				{
					rt.Append(retVal[i].ToString("x2"));
				}
				else
				{
					rt.Append(retVal[i].ToString("X2"));
				}
			}
			return rt.ToString();
		}
	}

	public string GetMD5FromString(string input, bool islower = true)
	{
		MD5 md5 = new MD5CryptoServiceProvider();  //实例化一个md5对像  
		// The string is hashed as UTF-8, so the digest equals GetMD5FromBytes on the same UTF-8
		// bytes.
		byte[] data = Encoding.UTF8.GetBytes(input);
		byte[] retVal = md5.ComputeHash(data);
		StringBuilder rt = new StringBuilder();

		for (int i = 0; i < retVal.Length; i++)
		{
			if (islower)
			{
				rt.Append(retVal[i].ToString("x2"));
			}
			else
			{
				rt.Append(retVal[i].ToString("X2"));
			}
		}
		return rt.ToString();
	}

	public string GetMD5FromBytes(byte[] bytes, bool islower = true)
	{
		MD5 md5 = new MD5CryptoServiceProvider();
		byte[] retVal = md5.ComputeHash(bytes);
		StringBuilder rt = new StringBuilder();

		for (int i = 0; i < retVal.Length; i++)
		{
			if (islower)
			{
				rt.Append(retVal[i].ToString("x2"));
			}
			else
			{
				rt.Append(retVal[i].ToString("X2"));
			}
		}
		return rt.ToString();
	}

	/// <summary>
	/// Returns 0 for an existing file, 1 for an existing directory and -1 when neither exists; the
	/// file test runs first.
	/// </summary>
	public int isDic(string path)
	{
		if (File.Exists(path))
		{
			return 0;
		}
		else if (Directory.Exists(path))
		{
			return 1;
		}

		return -1;
	}

	public void AddFileHead(string filefullPath, string savePath, string head)
	{
		if (!File.Exists(filefullPath))
		{
			Debug.Log("NO: " + filefullPath);
			return;
		}

		// Output layout is the 8-byte length, the 256-byte tag field from Header.WriteTo, then the
		// source bytes, so a 100-byte source produces a 364-byte file; savePath is overwritten.
		using (FileStream toFs = new FileStream(savePath, FileMode.Create, FileAccess.Write))
		{
			using (FileStream sourceFs = new FileStream(filefullPath, FileMode.Open))
			{
				Header header = new Header();
				header.length = sourceFs.Length;
				header.enCodes = head;
				header.WriteTo(toFs);

				byte[] bytes = new byte[header.length];
				sourceFs.Read(bytes, 0, bytes.Length);
				toFs.Write(bytes, 0, bytes.Length);
			}
		}
	}

	public byte[] StreamToBytes(Stream stream)
	{
		// Reads Length bytes starting at the current position, then rewinds to the start so the
		// stream can be read again.
		byte[] bytes = new byte[stream.Length];
		stream.Read(bytes, 0, bytes.Length);
		// 设置当前流的位置为流的开始
		stream.Seek(0, SeekOrigin.Begin);
		return bytes;
	}

	public byte[] ReMoveHead(byte[] assets, string head)
	{
		// An array of 256 bytes or fewer cannot hold a header and is returned as is.
		if (assets.Length <= 256)
		{
			return assets;
		}

		Header header = new Header();
		header.ReadFromByte(assets);
		if (header.enCodes != head)
		{
			return assets;
		}

		// bstart is the size of a long, 8, so the payload starts at offset 8 + 256 = 264.
		int bstart = BitConverter.GetBytes(header.length).Length;
		// Rejects negative lengths and lengths larger than the bytes after the header: a 364-byte
		// array allows at most 364 - 8 - 256 = 100.
		if (header.length < 0 || header.length > (long)assets.Length - bstart - 256)
		{
			return assets;
		}

		byte[] bytes = new byte[header.length];

		int bpos = 0;
		for (int i = bstart + 256; i < (header.length + bstart + 256); i ++)
		{
			bytes[bpos] = assets[i];
			bpos++;
		}

		return bytes;
	}
}

public class Header
{
	/// <summary>
	/// Payload byte count; WriteTo stores it in the machine's byte order through BitConverter.
	/// </summary>
	public long length;
	public string enCodes;

	public Header()
	{
	}

	public void WriteTo(Stream fs)
	{
		byte[] bytes = BitConverter.GetBytes(length);
		byte[] head = new byte[256];
		// The tag is encoded as UTF-16, two bytes per char, into a zero-padded 256-byte field; a
		// tag over 128 chars does not fit and CopyTo throws.
		byte[] vs = System.Text.Encoding.Unicode.GetBytes(enCodes);
		vs.CopyTo(head, 0);
		fs.Write(bytes, 0, bytes.Length);
		fs.Write(head, 0, head.Length);
	}

	public bool ReadFromStream(Stream fs)
	{
		byte[] bytes = BitConverter.GetBytes(length);
		byte[] head = new byte[256];
		// Returns false when either Read gives back fewer bytes than requested; the fields are
		// assigned only after both reads succeed.
		if (bytes.Length != fs.Read(bytes, 0, bytes.Length))
		{
			return false;
		}

		if (head.Length != fs.Read(head, 0, head.Length))
		{
			return false;
		}

		length = BitConverter.ToInt32(bytes, 0);
		// Zero padding is trimmed from both ends of the decoded text.
		enCodes = System.Text.Encoding.Unicode.GetString(head).Trim('\0');
		return true;
	}

	public void ReadFromByte(byte[] bytes)
	{
		byte[] lengthbytes = BitConverter.GetBytes(length);
		byte[] head = new byte[256];
		int dpos = 0;
		for (int bg = 0; bg < lengthbytes.Length; bg++)
		{
			lengthbytes[dpos] = bytes[bg];
			dpos++;
		}


		dpos = lengthbytes.Length;
		for (int hg = lengthbytes.Length; hg < head.Length; hg++)
        {
			head[dpos] = bytes[hg];
			dpos++;
        }

		// The length comes from the first eight bytes of the array, in the machine's byte order.
		length = BitConverter.ToInt64(lengthbytes, 0);
		enCodes = System.Text.Encoding.Unicode.GetString(head).Trim('\0');
	}
}
