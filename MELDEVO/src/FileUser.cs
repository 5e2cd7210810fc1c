/*
 * Static helpers that pick and check a directory kept in persistent storage under a caller-given
 * key. ChooseDirectory always shows a folder dialog, while HaveDirectoryToWrite shows one only
 * when nothing is stored yet. Both store the path only after it has been created if missing and a
 * test file could be created and deleted in it.
 */
using System;
using System.Windows.Forms;
using System.IO;

using MELDEVO.Language;
using MELDEVO.Persistence;

namespace MELDEVO
{
    public class FileUser
    {
		public FileUser()
		{ }


        static public void ChooseDirectory(string directory, string dialogDescription)
        {
            string directoryString = Storage.Instance.Read(directory, string.Empty);
            // A stored path that no longer exists falls back to the working directory as the
            // dialog's starting folder.
            if (!Directory.Exists(directoryString))
            {
                directoryString = Directory.GetCurrentDirectory();
            }
            FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.SelectedPath = directoryString;
			if (dialogDescription != "")
				dlg.Description = dialogDescription;

			if (DialogResult.OK != dlg.ShowDialog()) return;

            directoryString = dlg.SelectedPath;
            // A blank selection leaves the stored value untouched.
            if (directoryString.Trim() == "") { return; }
            if (CanCreateIfNotExists(directoryString) && HaveWriteAccessTo(directoryString))
            {
                Storage.Instance.Write(directory, directoryString);
            }
        }

        static public bool HaveDirectoryToWrite(string directory, string dialogDescription)
        {
            string directoryString = Storage.Instance.Read(directory, string.Empty);
            // A non-empty stored path skips the dialog and goes straight to validation, so a
            // folder chosen earlier is reused without asking.
            if (directoryString == "")
            {
                // Directory.Exists is false for an empty path, so in this branch the dialog starts
                // in the working directory.
                if (!Directory.Exists(directoryString))
                {
                    directoryString = Directory.GetCurrentDirectory();
                }
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                dlg.SelectedPath = directoryString;
                if (dialogDescription != "")
                    dlg.Description = dialogDescription;

                if (DialogResult.OK != dlg.ShowDialog()) return false;

                directoryString = dlg.SelectedPath;
            }

            if (CanCreateIfNotExists(directoryString) && HaveWriteAccessTo(directoryString))
            {
                Storage.Instance.Write(directory, directoryString);
                return true;
            }
            return false;
        }

        static private bool CanCreateIfNotExists(string p_folder)
        {
            // If directory does not exist, try to create it.
            if (!Directory.Exists(p_folder))
            {
                try
                {
                    Directory.CreateDirectory(p_folder);
                }
                catch (Exception)
                {
                    MsgBox.Show("Could not create directory!");
                    return false;
                }
            }
            return true;
        }

        static private bool HaveWriteAccessTo(string p_folder)
        {
            // Test whether we have access to this directory
            try
            {
                string testFileName = Path.Combine(p_folder, "FileToTestWritePermission.tmp");
                // If a file of this name already exists, creation is skipped but it is still
                // deleted, which also shows write access.
                if (!File.Exists(testFileName))
                {
                    FileStream fs = File.Create(testFileName);
                    fs.Close();
                }
                File.Delete(testFileName);
            }
            catch (Exception)
            {
                MsgBox.Show("Don't have write permission in this directory!");
                return false;
            }
            return true;
        }

    }
}
