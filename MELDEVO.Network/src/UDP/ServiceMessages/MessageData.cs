using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MELDEVO.Network.UDP.ServiceMessages
{
   /// <summary>
   /// Datenstruktur entsprechend des Kommunikationsprotokolls der MELDEVO-Hardware.
   /// </summary>
   public class MessageData : ServiceData, IMessageData
   {
      /// <summary>
      /// Minimale Datenlänge der Datenstruktur MessageData.
      /// </summary>
      private const UInt16 DEFAULT_MINIMUM_LENGTH_MESSAGE_DATA = 40; 
      #region public properties
      /// <summary>
      /// DeviceType ist die ID der Hardware, wichtig bei der Auswahl der Firmware für Updates.
      /// </summary>
      public string DeviceType { get; private set; }
      /// <summary>
      /// Vorhandener Gerätename.
      /// </summary>
      public string DeviceName { get; private set; }
      /// <summary>
      /// Vorhandene Firmware-Version.
      /// </summary>
      public string FirmwareStatus { get; private set; }
      /// <summary>
      /// Vorhandene Hardware-Revision.
      /// </summary>
      public string HardwareStatus { get; private set; }
      /// <summary>
      /// Zu ignorieren.
      /// </summary>
      public string SerialNumber { get; private set; }
      /// <summary>
      /// Zu ignorieren.
      /// </summary>
      public byte[] IpPort { get; private set; }
      /// <summary>
      /// Zu ignorieren.
      /// </summary>
      public byte[] RouterAddress { get; private set; }
      /// <summary>
      /// Zu ignorieren.
      /// </summary>
      public UInt16 ConfigurationMode { get; private set; }
      /// <summary>
      /// Zu ignorieren.
      /// </summary>
      public byte[] UdpRealDataPort { get; private set; }
      /// <summary>
      /// Zu ignorieren.
      /// </summary>
      public byte[] DataStreamTargetAddress { get; private set; }
      /// <summary>
      /// Aktuell vorhandene IP-Adresse.
      /// </summary>
      public byte[] IpAddress { get; set; }
      /// <summary>
      /// Aktuell vorhandene Subnetzmaske.
      /// </summary>
      public byte[] SubnetMask { get; set; }
      /// <summary>
      /// Prüft ob ConfigurationMode im Modus DHCP ist.
      /// </summary>
      public bool DHCPMode
      {
         get { return (this.ConfigurationMode == 2); }
         // 2 means DHCP and 1 means a fixed address; any other value read from the data counts as
         // not DHCP.
         set { this.ConfigurationMode = (value) ? (UInt16)2 : (UInt16)1; }
      }
      /// <summary>
      /// Subnetzmaske als string.
      /// </summary>
      public string SubnetMaskString { get { return NicByteHandler.BytesToIpAddressString(SubnetMask); } }
      /// <summary>
      /// IP-Adresse als string.
      /// </summary>
      public string IpAddressString { get { return NicByteHandler.BytesToIpAddressString(IpAddress); } }
      #endregion

      /// <summary>
      /// Erstellt aus den empfangenen bytes eine Objekt vom Typ IMessageData.
      /// </summary>
      /// <param name="bytes">In der Server-Anwendung empfangene Daten.</param>
      /// <param name="errorSM">Rückgabe Fehlercode falls das Erstellen nicht funktioniert.</param>
      /// <returns>IMessageData oder null falls nicht erfolgreich.</returns>
      public static MessageData CreateDataFromReceivedBytes(byte[] bytes, out eErrorSM errorSM)
      {
         MessageData returnValue = new MessageData();

         // Below 40 bytes the error is set without parsing; even longer data can still fail in the
         // field reads.
         if (bytes.Length < MessageData.DEFAULT_MINIMUM_LENGTH_MESSAGE_DATA)
         {
            errorSM = eErrorSM.errorSM_Wrong_Data_Length;
            return null;
         }

         try
         {
            //Erzeugt eine Liste der bytes,um das Auslesen und Weiterbearbeiten zu erleichtern.
            List<byte> tmpData = new List<byte>(bytes);

            //Nacheinander jedes Feld aus dem byte-Stream lesen. Die Strings enden mit \0.
            #region einlesen
            returnValue.DeviceType = GetFirstStringInByteArray(ref tmpData);
            returnValue.DeviceName = GetFirstStringInByteArray(ref tmpData);
            returnValue.FirmwareStatus = GetFirstStringInByteArray(ref tmpData);
            returnValue.HardwareStatus = GetFirstStringInByteArray(ref tmpData);
            returnValue.SerialNumber = GetFirstStringInByteArray(ref tmpData);

            returnValue.IpAddress = GetFirstBytes(ref tmpData, 4);
            returnValue.IpPort = GetFirstBytes(ref tmpData, 4);
            returnValue.SubnetMask = GetFirstBytes(ref tmpData, 4);
            returnValue.RouterAddress = GetFirstBytes(ref tmpData, 4);
            // Only the second of the two mode bytes is kept; GetArray writes it back as { 0, mode
            // }.
            returnValue.ConfigurationMode = GetFirstBytes(ref tmpData, 2)[1];
            returnValue.UdpRealDataPort = GetFirstBytes(ref tmpData, 4);
            returnValue.DataStreamTargetAddress = GetFirstBytes(ref tmpData, 4);
            #endregion
         }
         catch (Exception exception)
         {
            errorSM = eErrorSM.errorSM_Invalid_Data;
            // Parse errors show a dialog here, so this must be called on a thread that may show
            // UI.
            MessageBox.Show(errorSM.ToString() + "\r\nException: " + exception.Message);
            return null;
         }

         errorSM = eErrorSM.errorSM_OK;
         return returnValue;
      }
      /// <summary>
      /// Liefert die Inhalte einer Klasse (z.B. MessageData) in einem byte[].
      /// </summary>
      /// <returns>byte[] mit Daten.</returns>
      public byte[] GetArray()
      {
         // Only the fixed fields are written; the strings are send-only on the module side and are
         // not included. Properties left null make AddRange throw.
         List<byte> bytes = new List<byte>();
         bytes.AddRange(IpAddress);
         bytes.AddRange(IpPort);
         bytes.AddRange(SubnetMask);
         bytes.AddRange(RouterAddress);

         // Every value except 1 is sent as 2 (DHCP).
         bytes.AddRange((ConfigurationMode != 1) ? new byte[] { 0, 2 } : new byte[] { 0, 1 });
         bytes.AddRange(UdpRealDataPort);
         bytes.AddRange(DataStreamTargetAddress);

         return bytes.ToArray();
      }
   }
}
