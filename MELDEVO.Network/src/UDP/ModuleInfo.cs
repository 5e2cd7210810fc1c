using System;
using System.Collections.Generic;
using MELDEVO.Network.UDP.ServiceMessages;

namespace MELDEVO.Network.UDP
{
   /// <summary>
   /// Beschreibt die Informationen zu einem einzelnen Modul mit einer IP-Adresse.
   /// </summary>
   public class ModuleInfo
   {
      private string _macAddress;
      private string _ipAddress;
      private string _moduleName;
      private string _subNetMask;
      private string _firmwareVersion;
      private string _hardwareVersion;
      private bool _ipAddressIsValid;
      private bool _firmwareIsUptodate;
      #region public members
      public string MacAddress { get { return _macAddress; } }
      public string IpAddress { get { return _ipAddress; } }
      public string ModuleName { get { return _moduleName; } }
      public string SubNetMask { get { return _subNetMask; } }
      public string FirmwareVersion { get { return _firmwareVersion; } }
      public string HardwareVersion { get { return _hardwareVersion; } }
      public bool FirmwareIsUptodate { get { return _firmwareIsUptodate; } }
      public string IniEntry { get { return _macAddress + ";" + _ipAddress + ";" + _moduleName; } }
      public string ErrorInfo 
      {
         get
         {
            string ip = IpAddress;
            if (ip == "0.0.0.0")
               ip = NotAssigned;
            return MacAddress + ";" + ModuleName + ";" + ip + ";" + SubNetMask;
         }
      }
      private string NotAssigned { get; set; }
      public bool IPAddressIsValid { get { return _ipAddressIsValid; } set { _ipAddressIsValid = value; } }
      #endregion

      public ModuleInfo(string p_macAddress, IMessageData iMessageData, string p_mainVersionNumberFromSettings, string p_notAssigned)
      {
         NotAssigned = p_notAssigned;
         _macAddress = p_macAddress;
         _ipAddress = iMessageData.IpAddressString;
         _moduleName = iMessageData.DeviceName;
         _subNetMask = iMessageData.SubnetMaskString;
         _firmwareVersion = iMessageData.FirmwareStatus;
         _hardwareVersion = iMessageData.HardwareStatus;
         // Only the text before the first dot is compared, so firmware "3.12" yields "3"; a
         // version without a dot is compared whole.
         string mainVersionNumberFromModule = _firmwareVersion.Split('.')[0];

         // A null or empty main version from the settings counts as up to date, so no check takes
         // place.
         if (string.IsNullOrEmpty(p_mainVersionNumberFromSettings))
            _firmwareIsUptodate = true;
         else
            _firmwareIsUptodate = (p_mainVersionNumberFromSettings == mainVersionNumberFromModule);
         // Every module starts valid; only ListModuleInfo.InvalidateIPaddress sets it to false.
         _ipAddressIsValid = true;
      }

      /// <summary>
      /// HardwareVersion is not set here and stays null.
      /// </summary>
      public ModuleInfo(string p_macAddress, string p_ipAddress, string p_moduleName, string p_subNetMask, string p_firmwareVersion, string p_mainVersionNumberFromSettings, string p_notAssigned)
      {
         NotAssigned = p_notAssigned;
         _macAddress = p_macAddress;
         _ipAddress = p_ipAddress;
         _moduleName = p_moduleName;
         _subNetMask = p_subNetMask;
         _firmwareVersion = p_firmwareVersion;
         string mainVersionNumberFromModule = _firmwareVersion.Split('.')[0];
         // Unlike the other constructor, an empty or null settings value makes the flag false
         // unless the module's main version is equally empty.
         _firmwareIsUptodate = (p_mainVersionNumberFromSettings == mainVersionNumberFromModule);
         _ipAddressIsValid = true;
      }
   }

   /// <summary>
   /// Wandelt die ModuleInfo in eine sortierfähige Liste um.
   /// </summary>
   public class ListModuleInfo : List<ModuleInfo>
   {
      public ListModuleInfo()
      { }
      /// <summary>
      /// Gibt die Fehlerinformationen aller Module mit ungültiger IP-Adresse zurück.
      /// </summary>
      public List<string> ModulesWithInvalidIPAddress
      {
         get
         {
            // Builds a new list on each read from the ErrorInfo of every module whose
            // IPAddressIsValid is false, in list order.
            List<string> listErrorInfo = new List<string>();
            foreach (ModuleInfo moduleInfo in this)
            {
               if (!moduleInfo.IPAddressIsValid)
                  listErrorInfo.Add(moduleInfo.ErrorInfo);
            }
            return listErrorInfo;
         }
      }
      /// <summary>
      /// Prüft ob die IP-Adresse in einem Modul bekannt ist.
      /// </summary>
      /// <param name="ipAddress">Zu prüfende IP-Adresse</param>
      /// <returns>True wenn die IP-Adresse bekannt ist, sonst False</returns>
      public bool IPAddressExists(string ipAddress)
      {
         foreach (ModuleInfo moduleInfo in this)
         {
            // Exact, case-sensitive string match; returns on the first module found.
            if (moduleInfo.IpAddress == ipAddress)
               return true;
         }
         return false;
      }
      /// <summary>
      /// Bezeichnet die die IP-Adresse als ungültig.
      /// </summary>
      /// <param name="ipAddress">Als ungültig zu prüfende IP-Adresse.</param>
      public void InvalidateIPaddress(string ipAddress)
      {
         foreach (ModuleInfo moduleInfo in this)
         {
            // Does not stop at the first match, so every module sharing the address is flagged.
            if (moduleInfo.IpAddress == ipAddress)
               moduleInfo.IPAddressIsValid = false;
         }
      }
      /// <summary>
      /// Prüft ob die MAC-Adresse in einem Modul bekannt ist.
      /// </summary>
      /// <param name="mac">Zu prüfende MAC-Adresse</param>
      /// <returns>True wenn die MAC-Adresse bekannt ist, sonst False</returns>
      public bool MacExists(string mac)
      {
         foreach (ModuleInfo moduleInfo in this)
         {
            if (moduleInfo.MacAddress == mac)
               return true;
         }
         return false;
      }

      #region Sort-Methods
      /// <summary>
      /// Sort list
      /// </summary>
      public static void SortIPAddresses(ref List<string> listIPAddresses, int p_left, int p_right)
      {
         // Sorts the inclusive index range p_left..p_right in place; the range must hold at least
         // one element, because the loops index listIPAddresses[left] before any bounds check.
         int left = p_left;
         int right = p_right;
         // The pivot is the element at the middle index, read fresh on each comparison.
         int x = (left + right) / 2;

         do
         {
            // Skips elements already on the correct side of the pivot from both ends.
            while (listIPAddresses[left].CompareTo(listIPAddresses[x]) < 0)
               left++;
            while (listIPAddresses[right].CompareTo(listIPAddresses[x]) > 0)
               right--;

            // Swaps an out-of-place pair and steps past both, so the scans cannot stall on equal
            // values.
            if (left <= right)
            {
               string w = listIPAddresses[left];
               listIPAddresses[left] = listIPAddresses[right];
               listIPAddresses[right] = w;
               left++; right--;
            }
         }
         while (left <= right);

         // Recurses into each part that still has more than one element, which ends the recursion.
         if (p_left < right)
            SortIPAddresses(ref listIPAddresses, p_left, right);
         if (p_right > left)
            SortIPAddresses(ref listIPAddresses, left, p_right);
      }

      /// <summary>
      /// Sorts list
      /// </summary>
      public void SortModules()
      {
         // With zero or one element there is nothing to sort, and this guard also keeps QuickSort
         // from getting an empty range.
         if (this.Count > 1)
         {
            // Sorts a copy and then clears and refills this list, so the order of the list itself
            // changes.
            List<ModuleInfo> tmpList = new List<ModuleInfo>();
            foreach (ModuleInfo moduleInfo in this)
            {
               tmpList.Add(moduleInfo);
            }
            QuickSort(ref tmpList, 0, tmpList.Count - 1);
            Clear();
            foreach (ModuleInfo moduleInfo in tmpList)
            {
               Add(moduleInfo);
            }
         }
      }

      private void QuickSort(ref List<ModuleInfo> p_moduleInfo, int p_left, int p_right)
      {
         int left = p_left;
         int right = p_right;
         // Same partition scheme as SortIPAddresses, applied to the IpAddress strings of the
         // modules.
         int x = (left + right) / 2;

         do
         {
            while (p_moduleInfo[left].IpAddress.CompareTo(p_moduleInfo[x].IpAddress) < 0)
               left++;
            while (p_moduleInfo[right].IpAddress.CompareTo(p_moduleInfo[x].IpAddress) > 0)
               right--;

            if (left <= right)
            {
               ModuleInfo w = p_moduleInfo[left];
               p_moduleInfo[left] = p_moduleInfo[right];
               p_moduleInfo[right] = w;
               left++; right--;
            }
         }
         while (left <= right);

         if (p_left < right)
            QuickSort(ref p_moduleInfo, p_left, right);
         if (p_right > left)
            QuickSort(ref p_moduleInfo, left, p_right);
      }
      #endregion
   }
}
