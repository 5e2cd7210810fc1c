using System.Collections.Generic;

namespace MELDEVO.Network
{
   /// <summary>
   /// Kapselt alle interessanten Informationen eines aktiven Netzwerk-Adapters in einer Klasse.
   /// </summary>
   public class NicInfo : NicByteHandler, INicInfo
   {
      #region INicInfo Member
      /// <summary>
      /// Name des Netzwerk-Adapters.
      /// </summary>
      public string Name { get; private set; }
      /// <summary>
      /// Flag zeigt ob die Klasse gültige Informationen enthält.
      /// </summary>
      public bool IsValid { get; private set; }
      /// <summary>
      /// Bytes der IP-Adresse des Netzwerk-Adapters als byte[] aller Intefaces.
      /// </summary>
      public byte[] IpAddress { get; private set; }
      /// <summary>
      /// IP-Adresse des Netzwerk-Adapters als string.
      /// </summary>
      public string IpAddressString
      {
         get
         {
            return BytesToIpAddressString(IpAddress);
         }
      }
      /// <summary>
      /// Bytes der MAC-Adresse des Netzwerk-Adapters als byte[].
      /// </summary>
      public byte[] MacAddress { get; private set; }
      /// <summary>
      /// MAC-Adresse des Netzwerk-Adapters als string.
      /// </summary>
      public string MacAddressString
      {
         get
         {
            return BytesToMACAddressString(MacAddress);
         }
      }
      /// <summary>
      /// Bytes der Subnetzmaske des Netzwerk-Adapters als byte[].
      /// </summary>
      public byte[] SubnetMask { get; private set; }
      /// <summary>
      /// Subnetzmaske des Netzwerk-Adapters als string.
      /// </summary>
      public string SubnetMaskString
      {
         get
         {
            return BytesToIpAddressString(SubnetMask);
         }
      }
      /// <summary>
      /// Minimale IP-Adresse aller manuell möglichen IP-Adressen als byte[].
      /// </summary>
      public byte[] MinIPAddress
      {
         get
         {
            byte[] minIP = new byte[4];

            //Für jedes Byte in der Subnetzmaske die dazugehörige Berechnung machen, siehe unten
            #region Berechnung
            int index = 0;
            foreach (byte mask in SubnetMask)
            {
               switch (mask)
               {
                  case 0:
                     if (index < 3)
                        minIP[index] = 0;
                     else
                        minIP[index] = 1;
                     break;
                  case 255:
                     minIP[index] = IpAddress[index];
                     break;
                  default:
                     // Network part, in the last byte plus one. Example: address byte 37 with mask
                     // 240 gives (37 & 240) + 1 = 33.
                     minIP[index] = (byte)((IpAddress[index] & SubnetMask[index]) + (index < 3 ? 0 : 1));
                     break;
               }
               index++;
            }
            #endregion

            return minIP;
         }
      }
      /// <summary>
      /// Minimale IP-Adresse aller manuell möglichen IP-Adressen as string.
      /// </summary>
      public string MinIPAddressString
      {
         get
         {
            return BytesToIpAddressString(MinIPAddress);
         }
      }
      /// <summary>
      /// Maximale IP-Adresse aller manuell möglichen IP-Adressen als byte[].
      /// </summary>
      public byte[] MaxIPAddress
      {
         get
         {
            byte[] maxIP = new byte[4];

            //Für jedes Byte in der Subnetzmaske die dazugehörige Berechnung machen, siehe unten
            #region Berechnung
            int index = 0;
            foreach (byte mask in SubnetMask)
            {
               switch (mask)
               {
                  //In diesem Fall wird 255 - 0 als letzte IP-Adresse verwendet!
                  case 0:
                     if (index < 3)
                        maxIP[index] = 255;
                     else
                        maxIP[index] = 254;
                     break;
                  //In diesem Fall ist nur eine einzige IP-Adresse möglich
                  case 255:
                     maxIP[index] = IpAddress[index];
                     break;
                  default:
                     // Network part plus host range, in the last byte less one for the broadcast
                     // address. Example: 37 with mask 240 gives 32 + 15 - 1 = 46.
                     maxIP[index] = (byte)((IpAddress[index] & SubnetMask[index]) + (255 - SubnetMask[index]) - (index < 3 ? 0 : 1));
                     break;
               }
               index++;
            }
            #endregion

            return maxIP;
         }
      }
      /// <summary>
      /// Maximale IP-Adresse aller manuell möglichen IP-Adressen als string.
      /// </summary>
      public string MaxIPAddressString
      {
         get
         {
            return BytesToIpAddressString(MaxIPAddress);
         }
      }
      /// <summary>
      /// Anzahl aller theoretisch möglichen IP-Adressen für diese Schnittstelle.
      /// </summary>
      public int NumberIPs
      {
         get
         {
            return GetNumberIps(StartIPAddress, EndIPAddress);
         }
      }
      /// <summary>
      /// Startwert bzw. erste IP-Adresse im Adressraum des Netzwerk-Adapters als byte[].
      /// </summary>
      public byte[] StartIPAddress
      {
         get { return _StartIPAddress; }
         set
         {
            // Values outside MinIPAddress..MaxIPAddress are dropped silently; the previous start
            // address stays.
            if (IPAddressIsReachable(value))
               _StartIPAddress = value;
         }
      }
      /// <summary>
      /// Startwert bzw. erste IP-Adresse im Adressraum des Netzwerk-Adapters als string.
      /// </summary>
      public string StartIPAddressString
      {
         get { return BytesToIpAddressString(_StartIPAddress); }
         set
         {
            byte[] arrayIpStart;
            // Unlike the byte[] setter, this setter checks only the format, not whether the
            // address is reachable.
            if (IsIpAddressString(value, out arrayIpStart))
               _StartIPAddress = arrayIpStart;
         }
      }
      /// <summary>
      /// Endwert bzw. letzte IP-Adresse im Adressraum des Netzwerk-Adapters als byte[].
      /// </summary>
      public byte[] EndIPAddress
      {
         get { return _EndIPAddress; }
         set
         {
            if (IPAddressIsReachable(value))
               _EndIPAddress = value;
         }
      }
      /// <summary>
      /// Endwert bzw. letzte IP-Adresse im Adressraum des Netzwerk-Adapters als string.
      /// </summary>
      public string EndIPAddressString
      {
         get { return BytesToIpAddressString(_EndIPAddress); }
         set
         {
            byte[] arrayIpEnd;
            if (IsIpAddressString(value, out arrayIpEnd))
               _EndIPAddress = arrayIpEnd;
         }
      }
      /// <summary>
      /// Broadcast-Adresse der Schnittstelle als byte[].
      /// </summary>
      public byte[] BroadcastAddress
      {
         get
         {
            // Clone keeps MaxIPAddress from being changed when the last byte gets all host bits set.
            byte[] broadcast = (byte[])MaxIPAddress.Clone();
            broadcast[3] = (byte)(IpAddress[3] | (255 - SubnetMask[3]));
            return broadcast;
         }
      }
      /// <summary>
      /// IP-Adresse - Bitweise Und-Verknüpfung mit der Subnetzmaske
      /// </summary>
      public byte[] NetworkAddress
      {
         get
         {
            byte[] ipNetAdd = new byte[4];
            ipNetAdd[0] = (byte)(IpAddress[0] & SubnetMask[0]);
            ipNetAdd[1] = (byte)(IpAddress[1] & SubnetMask[1]);
            ipNetAdd[2] = (byte)(IpAddress[2] & SubnetMask[2]);
            ipNetAdd[3] = (byte)(IpAddress[3] & SubnetMask[3]);
            return ipNetAdd;
         }
      }
      /// <summary>
      /// Liste aller bekannten Gateways.
      /// </summary>
      public List<byte[]> Gateways { get; private set; }
      #endregion

      /// <summary>
      /// Liste enthält alle der IP-Adressen im gültigen Adressraum des Netzwerk-Adapters.
      /// <para>IpAddressesRange[i] liefert das byte[4] direkt.</para>
      /// </summary>
      private List<byte[]> _IpAddressesRange = new List<byte[]>();
      /// <summary>
      /// Start-Wert der manuell gesetzten IP-Adresse.
      /// </summary>
      private byte[] _StartIPAddress = new byte[4];
      /// <summary>
      /// End-Wert der manuell gesetzten IP-Adresse.
      /// </summary>
      private byte[] _EndIPAddress = new byte[4];

      /// <summary>
      /// Speicherung der übergebenen Werte und Berechnung möglicher IP-Adressen auf einer Schnittstelle.
      /// </summary>
      public NicInfo(string name, byte[] macAddress, byte[] ipAddress, byte[] subnetMask, List<byte[]> gateways)
      {
         Name = name;
         MacAddress = macAddress;
         IpAddress = ipAddress;
         SubnetMask = subnetMask;
         Gateways = gateways;
         // Start and end begin as the full usable range; this needs IpAddress and SubnetMask set
         // first, and the four-byte length rule is only checked in IsValid afterwards.
         _StartIPAddress = MinIPAddress;
         _EndIPAddress = MaxIPAddress;
         IsValid = !(   string.IsNullOrEmpty(name)
                     || macAddress.Length != 6
                     || ipAddress.Length != 4
                     || subnetMask.Length != 4);
      }

      /// <summary>
      /// Zum Erstellen eines NicInfo-Objekts um die Liste AvailableNICs zu initialisieren.
      /// </summary>
      public NicInfo()
      {
         Name = string.Empty;
         IsValid = false;
      }

      #region public methods
      /// <summary>
      /// Versucht ein Gültigkeitsprüfung zwischen start und ende unter Berücksichtigung der Subnetzmaske. 
      /// Start und Ende müssen in Adressraum der Subnetzmaske innerhalb des Adreßraums des Netzwerkadapters liegen.
      /// </summary>
      /// <param name="ipStart">start-IP in byte[]</param>
      /// <param name="ipEnd">end-IP in byte[]</param>
      /// <param name="startIpWrong">start-IP nicht im Adreßraum.</param>
      /// <param name="endIpWrong">end-IP nicht im Adreßraum.</param>
      /// <returns>Anzahl der IP-Adressen innerhalb der Subnetzmaske.</returns>
      public int GetNumberIpsInAddressSpace(byte[] ipStart, byte[] ipEnd, out bool startIpWrong, out bool endIpWrong)
      {
         startIpWrong = false;
         endIpWrong = false;

         // Returns -1 for wrong lengths and for any byte out of range; the out flags tell which
         // end failed.
         if (ipStart.Length != 4 || ipEnd.Length != 4)
            return -1;

         //Für jedes Byte in der Subnetzmaske die dazugehörige Berechnung machen
         int index = 0;
         foreach (byte mask in SubnetMask)
         {
            #region Berechnung
            switch (mask)
            {
               case 255:
                  // With a 255 mask byte the only allowed value is the adapter's own byte.
                  if (ipStart[index] != MinIPAddress[index])
                  {
                     startIpWrong = true;
                  }
                  else if (ipEnd[index] != MaxIPAddress[index])
                  {
                     endIpWrong = true;
                  }
                  break;
               default:
                  if (   ipStart[index] < MinIPAddress[index]
                      || ipStart[index] > MaxIPAddress[index]
                      || ipStart[index] > ipEnd[index]
                      )
                  {
                     startIpWrong = true;
                  }
                  else if (   ipEnd[index] < MinIPAddress[index]
                           || ipEnd[index] > MaxIPAddress[index]
                           )
                  {
                     endIpWrong = true;
                  }
                  break;
            }
            // Stops at the first failing byte, so only one of the two flags is set.
            if (startIpWrong || endIpWrong)
               break;
            #endregion
            index++;
         }

         return (!startIpWrong && !endIpWrong) ? GetNumberIps(ipStart, ipEnd) : -1;
      }
      /// <summary>
      /// Ermittelt die Anzahl der IP-Adressen die in einem Intervall (Start und Ende) liegen unter Berücksichtigung der Subnetzmaske.
      /// Start und Ende müssen in Adressraum der Subnetzmaske innerhalb des Adreßraums des Netzwerkadapters liegen.
      /// </summary>
      /// <param name="ipStart">start-IP in byte[]</param>
      /// <param name="ipEnd">end-IP in byte[]</param>
      /// <returns>Anzahl der IP-Adressen im Intervall.</returns>
      public int GetNumberIps(byte[] ipStart, byte[] ipEnd)
      {
         if (ipStart.Length != 4 || ipEnd.Length != 4)
            return 0;

         int[] ipRange = new int[4];

         //Für jedes Byte in der Subnetzmaske die dazugehörige Berechnung machen
         //Beispiele:
         //0    => 0 + Range der möglichen IP-Adressen,   verfügbarer Adreßraum - 1
         //255  => 255 immer 1
         //else => Anzahl IP-Adressen im Intervall
         int index = 0;
         foreach (byte mask in SubnetMask)
         {
            if (mask == 255)
            {
               ipRange[index] = 1;
            }
            else
            {
               // A full byte range (0..255) counts 256 values; an end byte below the start byte
               // counts zero or less.
               ipRange[index] = ipEnd[index] - ipStart[index] + 1;
            }
            index++;
         }

         int numberIPs = ipRange[0] * ipRange[1] * ipRange[2] * ipRange[3];
         return numberIPs;
      }
      /// <summary>
      /// Liegt die IP-Adresse im gültigen Adressraum der Schnittstelle.
      /// </summary>
      /// <param name="ipAddress">IP-Adresse ipAddress.</param>
      /// <returns>IP-Adresse im Adressraum</returns>
      public bool IPAddressIsReachable(byte[] ipAddress)
      {
         for (int i = 0; i < SubnetMask.Length; i++)
         {
            if (255 == SubnetMask[i])
            {
               // Comparing with MinIPAddress works because a 255 mask byte gives the adapter's own
               // byte there.
               if (ipAddress[i] != MinIPAddress[i])
                  return false;
            }
            else if (ipAddress[i] < MinIPAddress[i] || ipAddress[i] > MaxIPAddress[i])
               return false;
         }
         return true;
      }

      /// <summary>
      /// Berechnet Liste aller IP-Adressen in StartIPAddress ... EndIPAddress.
      /// Gleichzeitig wird Count geliefert.
      /// <para>Mit der Count-Nummer wird in GetIpAddressInRange(i) die entsprechende Adresse zurückgegeben.</para>
      /// </summary>
      /// <returns>Anzahl der möglichen IP-Adressen.</returns>
      public int GenerateIpAddressRange()
      {
         _IpAddressesRange = new List<byte[]>();
         for (short octet1 = _StartIPAddress[0]; octet1 <= _EndIPAddress[0]; octet1++)
         {
            for (short octet2 = _StartIPAddress[1]; octet2 <= _EndIPAddress[1]; octet2++)
            {
               for (short octet3 = _StartIPAddress[2]; octet3 <= _EndIPAddress[2]; octet3++)
               {
                  for (short octet4 = _StartIPAddress[3]; octet4 <= _EndIPAddress[3]; octet4++)
                  {
                     _IpAddressesRange.Add(new byte[] { (byte)octet1, (byte)octet2, (byte)octet3, (byte)octet4 });
                  }
               }
            }
         }
         return _IpAddressesRange.Count;
      }
      /// <summary>
      /// Gibt die IP-Adressen als byte[] zurück, die in GenerateIpAddressRange() berechnet wurden.
      /// </summary>
      /// <param name="i">i&lt;Count (die Rückgabe vom GenerateIpAddressRange()-Aufruf).</param>
      /// <returns>IP-Adresse im Adressraum.</returns>
      public byte[] GetIpAddressInRange(int i)
      {
         // Indexes refer to the list from the last GenerateIpAddressRange call; out of range
         // returns null.
         if(i>=0 && i < _IpAddressesRange.Count)
            return _IpAddressesRange[i];
         return null;
      }
      /// <summary>
      /// Gibt die IP-Adressen als string zurück, die in GenerateIpAddressRange() berechnet wurden.
      /// </summary>
      /// <param name="i">i&lt;Count (die Rückgabe vom GenerateIpAddressRange()-Aufruf).</param>
      /// <returns>IP-Adresse im Adressraum.</returns>
      public string GetIpAddressStringInRange(int i)
      {
         if (i >= 0 && i < _IpAddressesRange.Count)
            return BytesToIpAddressString(_IpAddressesRange[i]);
         return string.Empty;
      }
      /// <summary>
      /// Den validen Adressraum als Start und Endwert verwenden.
      /// </summary>
      public void ExpandStartAndEndAddressRange()
      {
         // Goes through the checking setters; Min and Max always pass for a valid adapter.
         StartIPAddress = MinIPAddress;
         EndIPAddress = MaxIPAddress;
      }
      #endregion
   }
}
