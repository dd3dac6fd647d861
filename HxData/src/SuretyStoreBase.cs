/*
 * Base for stores that keep a single surety string. Append records the keyset name and calls the
 * OnInitialize hook. Persist and restore, along with their ITextStore aliases SetText and GetText,
 * forward to abstract hooks that a subclass implements. It also gives subclasses stream helpers
 * and a file name derived from the keyset name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

public abstract class SuretyStoreBase : ITextStore
{
	private string _keysetName;

	protected abstract void OnPersistSurety(string surety);

	protected abstract string OnRestoreSurety();

	public SuretyStoreBase()
	{
		_keysetName = null;
		return;
	}

	public void Append(string keysetName)
	{
		_keysetName = keysetName;
		OnInitialize(keysetName);
		return;
	}

	protected virtual void OnInitialize(string keysetName)
	{
		return;
	}

	public void PersistSurety(string data)
	{
		OnPersistSurety(data);
		return;
	}

	public string RestoreSurety()
	{
		return OnRestoreSurety();
	}

	public string GetText()
	{
		return RestoreSurety();
	}

	public void SetText(string text)
	{
		PersistSurety(text);
	}

	protected string KeysetName
	{
		get
		{
			return _keysetName;
		}
	}

	protected void WriteSurety(Stream stream, string data)
	{
		// Disposing the writer also closes the stream it wraps, so the caller cannot reuse that
		// stream afterwards.
		using (var writer = new StreamWriter(stream))
		{
			writer.Write(data);
			writer.Flush();
			writer.Close();
			return;
		}
	}

	protected string ReadSurety(Stream stream)
	{
		string result;

		using (var reader = new StreamReader(stream))
		{
			result = reader.ReadToEnd();
			reader.Close();
		}

		return result;
	}

	protected string BuildFileName()
	{
		var invalidChars = new List<char>(Path.GetInvalidFileNameChars()).AsReadOnly();

		var sb = new StringBuilder();
		sb.Append(StringTable.tne(95373));
		var keysetName = KeysetName;

		// Drops characters that are invalid in file names; KeysetName must be set by Append before
		// this runs.
		for (int i = 0; i < keysetName.Length; i++)
		{
			var c = keysetName[i];

			if (invalidChars.Contains(c) == true)
			{
				continue;
			}

			sb.Append(c);
		}

		sb.Append(StringTable.tne(95378));
		return sb.ToString();
	}
}
