/*
 * Tracks the upgrade state of each selected module and hands the modules out one at a time.
 * ModuleUpgradeInfo holds per-module flags that the upgrade thread changes through SetStartUpgrade
 * and SetFinished, and Status turns them into translated text. ListModuleUpgradeInfo keeps a
 * cursor: StartList resets it, and each GetNextModule call moves it on, focuses that entry and
 * marks it in progress.
 */
using NorraVo.HexFile;
using MELDEVO.Language;
using System.Collections.Generic;

namespace NorraVo
{
    public class ModuleUpgradeInfo
    {
        private string _macAddress;
        private string _moduleName;
        private bool _finished;
        private bool _successfull;
        private bool _inProgress;
        private bool _toBeUpgraded;
        public bool ToBeFocused { get; internal set; }

        public string MacAddress { get { return _macAddress; } } 
        /// <summary>
        /// Expects MacAddress as six hex pairs with one separator between them, such as
        /// 00-1A-2B-3C-4D-5E, because pairs are read at offsets 0, 3, 6, 9, 12 and 15. A string
        /// shorter than 17 characters makes Substring throw.
        /// </summary>
        internal byte[] MacAddressBytes
        {
            get
            {
                var r = new byte[6];

                r[0] = IntelHexLine.FromTwoHexDiggits(MacAddress.Substring(0, 2));
                r[1] = IntelHexLine.FromTwoHexDiggits(MacAddress.Substring(3, 2));
                r[2] = IntelHexLine.FromTwoHexDiggits(MacAddress.Substring(6, 2));
                r[3] = IntelHexLine.FromTwoHexDiggits(MacAddress.Substring(9, 2));
                r[4] = IntelHexLine.FromTwoHexDiggits(MacAddress.Substring(12, 2));
                r[5] = IntelHexLine.FromTwoHexDiggits(MacAddress.Substring(15, 2));

                return r;
            }
        }
        public string ModuleName { get { return _moduleName; } }
        public bool Finished { get { return _finished; } }
        public bool Successfull { get { return _successfull; } }
        public bool InProgress { get { return _inProgress;} }
        public bool ToBeUpgraded { get { return _toBeUpgraded; } }

        public bool Failed { get { return Finished && (!Successfull); } }
        /// <summary>
        /// The checks run in order, so an entry in progress reads as in progress whatever its other
        /// flags are. ToBeUpgraded only matters before an entry has started or finished.
        /// </summary>
        public string Status
        {
            get
            {
                if (InProgress)
                {
                    return LangMan.TranslateText("In progress", "Text");
                }
                else if (Finished)
                {
                    if (Successfull)
                    {
                        return LangMan.TranslateText("Successfully upgraded", "Text");
                    }
                    else
                    {
                        return LangMan.TranslateText("Upgrade failed", "Text");
                    }
                }
                else if (ToBeUpgraded)
                {
                    return LangMan.TranslateText("To be upgraded", "Text");
                }
                else
                {
                    return LangMan.TranslateText("Not to be upgraded", "Text");
                }
            }
        }

        public ModuleUpgradeInfo(string p_macAddress, string p_moduleName)
        {
            _macAddress = p_macAddress;
            _moduleName = p_moduleName;
            _finished = false;
            _successfull = false;
            _inProgress = false;
            _toBeUpgraded = true;
        }

        /// <summary>
        /// Entries that have started or finished keep their state; only waiting entries switch to
        /// not to be upgraded.
        /// </summary>
        internal void UpgradeCanceled()
        {
            if (!Finished && !InProgress)
            {
                _toBeUpgraded = false;
            }
        }

        internal void SetStartUpgrade()
        {
            _finished = false;
            _successfull = false;
            _inProgress = true;
        }

        internal void SetFinished(bool successfull)
        {
            _finished = true;
            _successfull = successfull;
            _inProgress = false;
        }
    }

    public class ListModuleUpgradeInfo : List<ModuleUpgradeInfo>
    {
        private int CurrentModule;

        public ListModuleUpgradeInfo()
        {
            CurrentModule = -1;
        }

        internal void StartList()
        {
            CurrentModule = -1;
        }

        internal void UpgradeCanceled()
        {
            foreach (var module in this)
            {
                module.UpgradeCanceled();
            }
        }

        /// <summary>
        /// Returns entries in list order, whatever their ToBeUpgraded flag, and returns null once
        /// the cursor passes the end. The cursor keeps growing on later calls until StartList
        /// resets it. With three entries, successive calls return entries 0, 1 and 2, then null.
        /// </summary>
        internal ModuleUpgradeInfo GetNextModule()
        {
            CurrentModule++;
            if (CurrentModule < this.Count)
            {
                for (var i = 0; i < this.Count; i++)
                {
                    // Exactly one entry, the current one, is left focused.
                    this[i].ToBeFocused = (i == CurrentModule);
                }

                this[CurrentModule].SetStartUpgrade();
                return this[CurrentModule];
            }
            return null;
        }
    }
}
