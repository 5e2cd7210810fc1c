using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MELDEVO.Network.UDP.ServiceMessages
{
   /// <summary>
   /// Datenstruktur entsprechend des Kommunikationsprotokolls der MELDEVO-Hardware.
   /// </summary>
   public class UpgradeStatusData : ServiceData, IUpgradeStatusData
   {
      /// <summary>
      /// Position der Version entspricht first.
      /// </summary>
      private const Int32 POSITION_VERSION = 0;
      /// <summary>
      /// Position der Upgradeposition.
      /// </summary>
      private const Int32 POSITION_PROGRESS = 2;
      /// <summary>
      /// Position des aktuellen Fehlers.
      /// </summary>
      private const Int32 POSITION_LAST_ERROR = 4;
      /// <summary>
      /// Position erste Zeichenkette Hardware und Firmware.
      /// </summary>
      private const Int32 POSITION_FIRST_STRING = 8;
      /// <summary>
      /// Erwartete Header-Version beim Empfang.
      /// </summary>
      private const UInt16 DEFAULT_VERSION = 1;
      /// <summary>
      /// Minimale Datenlänge der Datenstruktur UpgradeStatusData.
      /// </summary>
      private const UInt16 DEFAULT_MINIMUM_LENGTH_UPGRADE_STATUS_DATA = 12;
      /// <summary>
      /// Extrahieren der version aus _DataBytes.
      /// </summary>
      private UInt16 Version
      {
         get
         {
            // BitConverter uses the machine's byte order, which is little-endian on Windows.
            return BitConverter.ToUInt16(_DataBytes.GetRange(POSITION_VERSION, 2).ToArray(), 0);
         }
      }
      /// <summary>
      /// Extrahieren der progress aus _DataBytes.
      /// </summary>
      private UInt16 OriginalProgress
      {
         get
         {
            return BitConverter.ToUInt16(_DataBytes.GetRange(POSITION_PROGRESS, 2).ToArray(), 0);
         }
      }
      /// <summary>
      /// Extrahieren des LastError aus _DataBytes.
      /// </summary>
      private UInt32 OriginalLastError
      {
         get
         {
            return BitConverter.ToUInt32(_DataBytes.GetRange(POSITION_LAST_ERROR, 4).ToArray(), 0);
         }
      }
      #region public properties
      /// <summary>
      /// Upgrade-Code, der Position in einem Upgrade.
      /// </summary>
      public eUpgradeProgress Progress 
      { 
         get 
         { 
            return (eUpgradeProgress)OriginalProgress; 
         }
      }
      /// <summary>
      /// Upgrade-Code, der letzte Fehler mit dem das Upgrade abgebrochen wurde.
      /// </summary>
      public eUpgradeLastError LastError
      {
         get
         {
            return (eUpgradeLastError)OriginalLastError;
         }
      }
      /// <summary>
      /// Vorhandene Firmware-Version.
      /// </summary>
      public string FirmwareRevision { get; private set; }
      /// <summary>
      /// Vorhandene Hardware-Revision.
      /// </summary>
      public string HardwareRevision { get; private set; }
      /// <summary>
      /// Fehlercode.
      /// </summary>
      public eErrorSM ErrorSM { get; private set; }
      #endregion

      /// <summary>
      /// Enthält immer den gesamten Datenstrang der Empfangsdaten.
      /// </summary>
      private List<byte> _DataBytes = new List<byte>(0);
      /// <summary>
      /// Baut die Struktur lt. Datenprotokoll auf.
      /// </summary>
      /// <param name="bytes">Empfangene Serverdaten</param>
      private UpgradeStatusData(byte[] bytes)
      {
         _DataBytes = new List<byte>(bytes);
         ValidateReceivedData();
      }
      /// <summary>
      /// Erstellt aus den empfangenen bytes eine Objekt vom Typ IUpgradeStatusData.
      /// </summary>
      /// <param name="bytes">In der Server-Anwendung empfangene Daten.</param>
      /// <param name="errorSM">Rückgabe Fehlercode falls das Erstellen nicht funktioniert.</param>
      /// <returns>IUpgradeStatusData oder null falls nicht erfolgreich.</returns>
      public static IUpgradeStatusData CreateDataFromReceivedBytes(byte[] bytes, out eErrorSM errorSM)
      {
         if (bytes.Length < DEFAULT_MINIMUM_LENGTH_UPGRADE_STATUS_DATA)
         {
            errorSM = eErrorSM.errorSM_Wrong_Data_Length; 
            return null;
         }

         IUpgradeStatusData iUpgradeStatusData = new UpgradeStatusData(bytes);
         errorSM = iUpgradeStatusData.ErrorSM;
         if (errorSM != eErrorSM.errorSM_OK) 
            return null;

         return iUpgradeStatusData;
      }
      /// <summary>
      /// Prüft und liest die empfangenenFirmwaredaten aus.
      /// </summary>
      private void ValidateReceivedData()
      {
         // Only the first failing check sets ErrorSM; if none fails it keeps its default value,
         // which CreateDataFromReceivedBytes compares with errorSM_OK.
         if (Version != DEFAULT_VERSION)
            ErrorSM = eErrorSM.errorSM_Unknown_Header_Type;
         else if (!Enum.IsDefined(typeof(eUpgradeProgress), (int)OriginalProgress))
            ErrorSM = eErrorSM.errorSM_Unknown_Progress;
         else if (!Enum.IsDefined(typeof(eUpgradeLastError), (int)OriginalLastError))
            ErrorSM = eErrorSM.errorSM_Unknown_LastError;

         // Strings start after the fixed 8-byte header (version 2, progress 2, last error 4); the
         // 12-byte minimum leaves at least 4 bytes for them.
         List<byte> tmpData = new List<byte>(_DataBytes.GetRange(POSITION_FIRST_STRING, _DataBytes.Count - POSITION_FIRST_STRING));

         try
         {
            FirmwareRevision = GetFirstStringInByteArray(ref tmpData);
            HardwareRevision = GetFirstStringInByteArray(ref tmpData);
         }
         catch (Exception exception)
         {
            // This replaces any earlier header error code.
            ErrorSM = eErrorSM.errorSM_Invalid_Data;
            MessageBox.Show(ErrorSM.ToString() + "\r\nException: " + exception.Message);
         }
      }
   }
}
