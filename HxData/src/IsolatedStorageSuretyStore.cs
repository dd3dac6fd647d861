/*
 * Keeps the surety text in one isolated-storage file. Each persist or restore opens a store, using
 * the assigned Storage if set or else the machine-scoped store for the domain, and closes it
 * afterwards only when it opened that store itself. The file name is the assigned FileName or,
 * when that is null, one built by the base class from the keyset name.
 */
using System.IO;
using System.IO.IsolatedStorage;

public class IsolatedStorageSuretyStore : SuretyStoreBase
{
	private string _fileName;
	private IsolatedStorageFile _storage;

	public IsolatedStorageSuretyStore()
	{
		_storage = null;
		_fileName = null;
		return;
	}

	public IsolatedStorageFile Storage
	{
		get
		{
			return _storage;
		}

		set
		{
			_storage = value;
		}
	}

	public string FileName
	{
		get
		{
			return _fileName;
		}

		set
		{
			_fileName = value;
		}
	}

	private string GetFileName()
	{
		if (FileName == null)
		{
			return BuildFileName();
		}
		else
		{
			return FileName;
		}
	}

	protected override void OnPersistSurety(string surety)
	{
		var store = OpenStore();

		try
		{
			// FileMode.Create replaces any earlier surety instead of appending to it.
			using (var stream = new IsolatedStorageFileStream(GetFileName(), FileMode.Create, FileAccess.Write, store))
			{
				WriteSurety(stream, surety);
				stream.Close();
			}
		}
		finally { CloseStore(store); }
	}

	protected override string OnRestoreSurety()
	{
		string surety = default(string);
		var store = OpenStore();

		try
		{
			var folderName = GetFileName();

			// When no file is found, surety keeps its null default and restore returns null.
			if (FileExists(store, folderName))
			{
				using (var stream = new IsolatedStorageFileStream(folderName, FileMode.Open, FileAccess.Read, store))
				{
					surety = ReadSurety(stream);
					stream.Close();
				}
			}
		}
		finally { CloseStore(store); }

		return surety;
	}

	private bool FileExists(IsolatedStorageFile store, string filePath)
	{
		string[] array = store.GetFileNames(filePath);

		// GetFileNames treats the name as a search pattern, and exactly one match counts as
		// present.
		if (array.Length == 1) return true;
		return false;
	}

	private IsolatedStorageFile OpenStore()
	{
		if (Storage != null) return Storage;
		return IsolatedStorageFile.GetMachineStoreForDomain();
	}

	private void CloseStore(IsolatedStorageFile store)
	{
		IsolatedStorageFile preStore = this.Storage;

		if (preStore == null)
		{
			store.Close();
			store.Dispose();
		}
	}
}
