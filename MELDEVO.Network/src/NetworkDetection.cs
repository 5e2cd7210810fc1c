using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace MELDEVO.Network
{
   /// <summary>
   /// Read network information of all network devices, modems and network adapters.
   /// </summary>
   public class NetworkDetection
   {
      #region public members
      /// <summary>
      /// Contains a list of all connected network adapters with the information from NicInfo
      /// </summary>
      public List<NicInfo> ListNicInfos
      {
         get { return _ListNicInfos; }
      }
      #endregion

      /// <summary>
      /// Contains all information about network adapters in the system.
      /// </summary>
      private List<NicInfo> _ListNicInfos;
      /// <summary>
      /// Initialization with search for network adapters in the System. 
      /// In NicInfo.IpAddressesRange() you get a list of all IP addresses that can be assigned in the network.
      /// </summary>
      public NetworkDetection()
      {
         AnalyzeNetworkInterfaces();
      }

      /// <summary>
      /// Find operable network devices and write information in list _ListNicInfos
      /// </summary>
      private void AnalyzeNetworkInterfaces()
      {
         // The list is rebuilt from scratch, so creating a new NetworkDetection is the way to pick
         // up adapters that changed state.
         _ListNicInfos = new List<NicInfo>();

         foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
         {
            // Only adapters that are up are kept; adapters without a physical address (empty byte
            // array) are skipped below.
            if (adapter.OperationalStatus == OperationalStatus.Up)
            {
               byte[] macBytes = adapter.GetPhysicalAddress().GetAddressBytes();
               if (macBytes == null)
                  continue;
               if (macBytes.Length == 0)
                  continue;
               List<byte[]> listGateways = new List<byte[]>();
               foreach (GatewayIPAddressInformation information in adapter.GetIPProperties().GatewayAddresses)
               {
                  listGateways.Add(information.Address.GetAddressBytes());
               }

               // Only the first valid IPv4 address of an adapter is used; the break below stops at
               // it, so each adapter appears at most once.
               IPInterfaceProperties IntProps = adapter.GetIPProperties();
               foreach (UnicastIPAddressInformation addr in IntProps.UnicastAddresses)
               {
                  // Four address bytes means IPv4; IPv6 entries are passed over because the range
                  // calculation in NicInfo works on four bytes.
                  if (addr.Address.GetAddressBytes().Length == 4)
                  {
                     NicInfo nicInfo = new NicInfo(adapter.Description, macBytes, addr.Address.GetAddressBytes(), addr.IPv4Mask.GetAddressBytes(), listGateways);
                     if (nicInfo.IsValid)
                     {
                        _ListNicInfos.Add(nicInfo);
                        break;
                     }
                  }
               }
            }
         }

      }

      /// <summary>
      /// Compares against the formatted "XX:XX:XX:XX:XX:XX" string with uppercase hex, so the
      /// caller must pass the same format. On no match the out value is an empty, invalid NicInfo
      /// rather than null.
      /// </summary>
      public bool GetNICInfo(string p_macAddress, out NicInfo p_NICInfo)
      {
         p_NICInfo = new NicInfo();

         if (!string.IsNullOrEmpty(p_macAddress))
         {
            foreach (NicInfo nicInfo in _ListNicInfos)
            {
               if (p_macAddress == nicInfo.MacAddressString)
               {
                  p_NICInfo = nicInfo;
                  return true;
               }
            }
         }
         return false;
      }
   }
}
