using System.Collections.Generic;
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
			Assert.Equal(3, Storage.Instance.ReadInteger(Storage.DISPLAYMODE));
			Assert.Equal("Deutsch", Storage.Instance.Read(Storage.ACTIVE_LANGUAGE));
			Assert.Equal(new[] { "192.0.2.30", "192.0.2.31" }, Storage.Instance.GetList("ExternalModules"));
			Assert.Equal("English", Storage.Instance.Read("Missing", "English"));
			Assert.Equal(7, Storage.Instance.ReadInteger("Missing", 7));
			Assert.True(Storage.Instance.ReadBoolean(Storage.DISPLAYMODE + "Missing", true));
			Storage.Instance.Persist();
			// Back to the program's own storage, which the other tests' forms use.
			Storage.Init(Application.ProductName, false);
		}
	}
}
