/*
 * Checks the isolated-storage settings singleton. Values and lists written under one name survive
 * Persist and a later Init, and missing keys return the defaults given. A settings file cut off
 * mid-element is overwritten by the next save. Persist is expected to leave Storage.Instance null,
 * so each Init starts a new instance.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Windows.Forms;
using MELDEVO.Persistence;
using Xunit;

namespace MELDEVO.Tests.Libraries
{
	public class StorageTests
	{
		[Fact]
		public void ValuesAndListsPersistAndReadBackAfterANewInit()
		{
			if (Storage.Instance != null)
				Storage.Instance.Persist();
			Storage.Init("StorageTests", true);
			Storage.Instance.Write(Storage.DISPLAYMODE, "3");
			Storage.Instance.Write(Storage.ACTIVE_LANGUAGE, "Deutsch");
			Storage.Instance.SetList("ExternalModules", new List<string> { "192.0.2.30", "192.0.2.31" });
			Storage.Instance.Persist();
			Assert.Null(Storage.Instance);

			Storage.Init("StorageTests", false);
			// DisplayMode was written as the text "3" and reads back as an integer.
			Assert.Equal(3, Storage.Instance.ReadInteger(Storage.DISPLAYMODE));
			Assert.Equal("Deutsch", Storage.Instance.Read(Storage.ACTIVE_LANGUAGE));
			Assert.Equal(new[] { "192.0.2.30", "192.0.2.31" }, Storage.Instance.GetList("ExternalModules"));
			Assert.Equal("English", Storage.Instance.Read("Missing", "English"));
			Assert.Equal(7, Storage.Instance.ReadInteger("Missing", 7));
			// The key with "Missing" appended has no entry, so the default true comes back.
			Assert.True(Storage.Instance.ReadBoolean(Storage.DISPLAYMODE + "Missing", true));
			Storage.Instance.Persist();
			// Back to the program's own storage, which the other tests' forms use.
			Storage.Init(Application.ProductName, false);
		}

		[Fact]
		public void ADamagedFileIsReplacedOnTheNextSave()
		{
			if (Storage.Instance != null)
				Storage.Instance.Persist();
			Storage.Init("StorageTests", true);
			// The private isolated-storage handle is read by reflection so the test can write the
			// settings file into the same store.
			var store = (IsolatedStorageFile)typeof(Storage).GetField("_isoStore", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Storage.Instance);
			Storage.Instance.Persist();
			// Overwrites the saved file with XML cut off inside an element.
			using (var writer = new StreamWriter(new IsolatedStorageFileStream("StorageTests.config", FileMode.Create, store)))
				writer.Write("<configuration><DisplayMode>3</Disp");

			Storage.Init("StorageTests", false);
			Storage.Instance.Write(Storage.ACTIVE_LANGUAGE, "Deutsch");
			Storage.Instance.Persist();
			Storage.Init("StorageTests", false);
			string language = Storage.Instance.Read(Storage.ACTIVE_LANGUAGE);
			Storage.Instance.Persist();
			Storage.Init(Application.ProductName, false);
			Assert.Equal("Deutsch", language);
		}
	}
}
