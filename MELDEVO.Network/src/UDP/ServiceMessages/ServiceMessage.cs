using System.Collections.Generic;

namespace MELDEVO.Network.UDP.ServiceMessages
{
   /// <summary>
   /// Basisklasse zur Kommunikation zwischen MELDEVO.NetConfig und XWP-Hardware.
   /// </summary>
   public abstract class ServiceMessage
   {
      private IServiceMessageHeader _IServiceMessageHeader;
      /// <summary>
      /// Daten der erweiterten SerivceMessage
      /// </summary>  
      internal byte[] _Data;
      #region public properties
      /// <summary>
      /// Zur Anzeige des Senders.
      /// </summary>
      public string MACSenderAsString { get { return _IServiceMessageHeader.MacSenderAsString; } }
      /// <summary>
      /// ServiceMessageHeader + Daten für den versendeten byte-Stream.
      /// </summary>
      public byte[] MessageToSend
      {
         get
         {
            List<byte> bytes = new List<byte>();
            bytes.AddRange(_IServiceMessageHeader.GetArray());
            bytes.AddRange(_Data);
            return bytes.ToArray();
         }
      }
      #endregion
      /// <summary>
      /// Erstellt eine zu sendende Nachricht mit Header und optionalen Daten.
      /// </summary>
      /// <param name="serviceID">scan, read, write.</param>
      /// <param name="macSender">MAC-Adresse des sendenden XWP-Adapters.</param>
      /// <param name="macReceiver">MAC-Adresse des Empfängers.</param>
      /// <param name="data">Optionale Daten.</param>
      internal ServiceMessage(eServiceID serviceID, byte[] macSender, byte[] macReceiver, byte[] data = null)
      {
         // The data is also passed to the header.
         _IServiceMessageHeader = new ServiceMessageHeader(serviceID, macSender, macReceiver, data);
         // A null payload becomes an empty array so MessageToSend can always append it.
         if(data != null)
            _Data = data;
         else
            _Data = new byte[0];
      }
      /// <summary>
      /// Baut die Struktur lt. Datenprotokoll auf.
      /// </summary>
      /// <param name="iServiceMessageHeader">bereits erstelle Kommunikationsdatenstruktur.</param>
      /// <param name="bytes">Empfangene bytes.</param>
      internal ServiceMessage(IServiceMessageHeader iServiceMessageHeader, byte[] bytes)
      {
         _IServiceMessageHeader = iServiceMessageHeader;
         // Everything after the header length is payload; data shorter than the header throws
         // here.
         _Data = new List<byte>(bytes).GetRange(_IServiceMessageHeader.HeaderLength, bytes.Length - _IServiceMessageHeader.HeaderLength).ToArray();
      }
      /// <summary>
      /// Erstellt eienr vererbte Datenstruktur ServiceMessage.*, abhängig von eServiceID.
      /// </summary>
      /// <param name="bytes">Einzulesende Daten</param>
      /// <param name="errorSM">Fehlercode entsprechend eErrorSM beim Einlesen</param>
      /// <param name="expectedSender"></param>
      /// <returns></returns>
      public static ServiceMessage CreateMessageFromReceivedBytes(byte[] bytes, out eErrorSM errorSM, byte[] expectedSender = null)
      {
         // The header is checked first, including against expectedSender when given; on a bad
         // header errorSM comes from that check.
         IServiceMessageHeader iServiceMessageHeader = ServiceMessageHeader.CreateHeaderFromReceivedBytes(bytes, expectedSender, out errorSM);
         if (errorSM != eErrorSM.errorSM_OK)
            return null;

         ServiceMessage serviceMessage = null;
         switch (iServiceMessageHeader.ServiceID)
         {
            case eServiceID.Scan:
               serviceMessage = new ServiceMessageScan(iServiceMessageHeader, bytes);
               break;
            case eServiceID.Write:
               serviceMessage = new ServiceMessageWrite(iServiceMessageHeader, bytes);
               break;
            case eServiceID.Restart:
               serviceMessage = new ServiceMessageRestart(iServiceMessageHeader, bytes);
               break;
            case eServiceID.Read:
               // Read messages are rejected on receipt.
               errorSM = eErrorSM.errorSM_Nor_Yet_Implemented;
               return null;
            case eServiceID.Upgrade_Activate:
               serviceMessage = new ServiceMessageUpgradeActivate(iServiceMessageHeader, bytes);
               break;
            case eServiceID.Upgrade_EraseAll:
               serviceMessage = new ServiceMessageUpgradeEraseAll(iServiceMessageHeader, bytes);
               break;
            case eServiceID.Upgrade_ProgramVerify:
               serviceMessage = new ServiceMessageUpgradeProgramVerify(iServiceMessageHeader, bytes);
               break;
            case eServiceID.Upgrade_Status:
               serviceMessage = new ServiceMessageUpgradeStatus(iServiceMessageHeader, bytes);
               break;
            case eServiceID.Upgrade_Validate:
               serviceMessage = new ServiceMessageUpgradeValidate(iServiceMessageHeader, bytes);
               break;
            default:
               errorSM = eErrorSM.errorSM_Unknown_ServiceID;
               return null;
         }
         // ParseReceivedData overwrites errorSM; the base version always reports OK.
         if (serviceMessage.ParseReceivedData(out errorSM))
            return serviceMessage;

         return null;
      }
      /// <summary>
      /// Testet den Service-Typ.
      /// </summary>
      /// <param name="serviceID">eServiceID.scan, eServiceID.read, eServiceID.write, eServiceID.Upgrade_xxx</param>
      /// <returns>True falls der Typ übereinstimmt.</returns>
      public bool IsService(eServiceID serviceID)
      {
         return _IServiceMessageHeader.ServiceID == serviceID;
      }
      /// <summary>
      /// Zerlegt einen complettes Datenpaket in seine einzelnen Bestandteile.
      /// </summary>
      /// <param name="errorSM">Fehlercode</param>
      /// <returns>False -> errorSM</returns>
      internal virtual bool ParseReceivedData(out eErrorSM errorSM)
      {
         errorSM = eErrorSM.errorSM_OK;
         return true;
      }
   }
   /// <summary>
   /// Nachricht zur Identifizierung von Modulen.
   /// </summary>
   public class ServiceMessageScan : ServiceMessage
   {
      /// <summary>
      /// Bausteinspezifische Daten.
      /// </summary>
      private MessageData _MessageData;
      #region public properties
      /// <summary>
      /// Lesefeld für MessageData.
      /// </summary>
      public MessageData MessageDataReceive { get { return _MessageData; } }
      #endregion
      /// <summary>
      /// Erstellt einen byte-Stream aller sendefähigen Elemente aus ServiceMessageHeader und MessageData.
      /// </summary>
      /// <param name="macSender">MAC-Adresse des sendenden XWP-Adapters.</param>
      public ServiceMessageScan(byte[] macSender) 
         : base(eServiceID.Scan, macSender, new byte[] { 0, 0, 0, 0, 0, 0 }) 
      { }
      /// <summary>
      /// Baut die Struktur lt. Datenprotokoll auf.
      /// </summary>
      /// <param name="iServiceMessageHeader">bereits erstelle Kommunikationsdatenstruktur.</param>
      /// <param name="bytes">Empfangene bytes.</param>
      internal ServiceMessageScan(IServiceMessageHeader iServiceMessageHeader, byte[] bytes) 
         : base(iServiceMessageHeader, bytes) 
      { }
      /// <summary>
      /// Zerlegt einen complettes Datenpaket in seine einzelnen Bestandteile.
      /// </summary>
      /// <param name="errorSM">Fehlercode</param>
      /// <returns>False -> errorSM</returns>
      internal override bool ParseReceivedData(out eErrorSM errorSM)
      {
         // A failed parse leaves MessageDataReceive null and the message is rejected by
         // CreateMessageFromReceivedBytes.
         _MessageData = MessageData.CreateDataFromReceivedBytes(_Data, out errorSM);
         return (errorSM == eErrorSM.errorSM_OK);
      }
   }
}
