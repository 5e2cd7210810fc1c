using System;
using System.Collections.Generic;

namespace MELDEVO.Network
{
   public class NicByteHandler
   {
      internal NicByteHandler()
      { }

      /// <summary>
      /// Prüft einen String im Format "xx:xx:xx:xx:xx:xx" auf gültige MAC-Adresse und schreibt diese zu byte[].
      /// Es wird wird nicht auf NULL sondern auf Empty geprüft.
      /// </summary>
      /// <param name="macAddress">"xx:xx:xx:xx:xx:xx"</param>
      /// <param name="array">G&uuml;ltige MAC-Adresse</param>
      /// <returns>isMacAddressString</returns>
      public static bool IsMacAddressString(string macAddress, out byte[] array)
      {
         // Six hexadecimal parts separated by ':', e.g. "00:30:7E:13:00:3C".
         return IsByteArrayString(macAddress, 6, 16, ':', out array);
      }

      /// <summary>
      /// Prüft einen String im Format "xxx.xxx.xxx.xxx" auf gültige IP-Adresse und schreibt diese zu byte[].
      /// Es wird wird nicht auf NULL sondern auf Empty geprüft.
      /// </summary>
      /// <param name="ipAddress">"xxx.xxx.xxx.xxx"</param>
      /// <param name="array">G&uuml;ltige IP-Adresse</param>
      /// <returns>ipAddress</returns>
      public static bool IsIpAddressString(string ipAddress, out byte[] array)
      {
         return IsByteArrayString(ipAddress, 4, 10, '.', out array);
      }

      /// <summary>
      /// Prüft einen String im Format "aa?bb?cc?dd?ee?ff" auf gültige Bytes in der MAC- oder IP-Adresse.
      /// </summary>
      /// <param name="byteArrayString">string-String</param>
      /// <param name="countParts">Anzahl durch Seperator getrennte Teile</param>
      /// <param name="fromBase">10 oder 16</param>
      /// <param name="separator">Seperator in byteArrayString</param>
      /// <param name="array">Gültige Bytes</param>
      /// <returns>isByteArrayString</returns>
      internal static bool IsByteArrayString(string byteArrayString, int countParts, int fromBase, char separator, out byte[] array)
      {
         bool returnValue = false;
         // On failure the out array is still allocated with countParts zero bytes, so callers must
         // check the return value rather than the array.
         array = new byte[countParts];

         // Trim is called before the empty check, so a null string throws here instead of
         // returning false.
         if (!string.IsNullOrEmpty(byteArrayString.Trim()))
         {
            string[] splitArray = byteArrayString.Split(separator);
            if (splitArray.Length == countParts)
            {
               // Convert.ToByte throws on non-numeric text or on values above 255 (e.g. "256");
               // the catch turns that into a false return.
               try
               {
                  List<byte> arrayList = new List<byte>();
                  foreach (string val in splitArray)
                  {
                     arrayList.Add(Convert.ToByte(val.Trim(), fromBase));
                  }
                  array = arrayList.ToArray();

                  returnValue = true;
               }
               catch
               { }
            }
         }
         return returnValue;
      }

      /// <summary>
      /// Gibt z.B. bytes = { 192, 168, 1, 11 } als String "192.168.1.11" zurück.
      /// </summary>
      /// <param name="bytes">IP-Adresse {192, 168, 1, 11}</param>
      /// <returns>Text "192.168.1.11"</returns>
      internal static string BytesToIpAddressString(byte[] bytes)
      {
         string returnValue = string.Empty;
         for (int i = 0; i < bytes.Length; i++)
         {
            if (i > 0)
               returnValue += ".";
            returnValue += string.Format("{0}", bytes[i]);
         }
         return returnValue;
      }

      /// <summary>
      /// Gibt z.B. bytes = { 00, 30, 7e, 13, 00, 3c } als String "00:30:7E:13:00:3C" zurück.
      /// </summary>
      /// <param name="array">MAC-Adresse { 00, 30, 7e, 13, 00, 3c }</param>
      /// <returns>Text "00:30:7E:13:00:3C"</returns>
      internal static string BytesToMACAddressString(byte[] array)
      {
         string returnValue = string.Empty;
         for (int i = 0; i < array.Length; i++)
         {
            if (i > 0)
               returnValue += ":";
            // ToString("X") gives one digit for values below 16, e.g. 0x0C becomes "C", so
            // AddLeadingZero pads it to "0C".
            returnValue += AddLeadingZero(array[i].ToString("X"));
         }
         return returnValue;
      }

      /// <summary>
      /// Prüft ob die bytes in by1 mit denen in by2 identisch sind.
      /// </summary>
      /// <param name="by1"></param>
      /// <param name="by2"></param>
      /// <returns>True = gleiche Bytes</returns>
      internal static bool ByteArraysAreEqual(byte[] by1, byte[] by2)
      {
         // Both arrays must be non-null; a length mismatch returns false before any byte is
         // compared.
         if (by1.Length != by2.Length)
            return false;
         for (int i = 0; i < by1.Length; i++)
         {
            if (by1[i] != by2[i])
               return false;
         }
         return true;
      }

      /// <summary>
      /// Liefert die MAC-Adresse als String zurück. Ergänzt ggf. für 0 - fl eine 00 - 0f.
      /// </summary>
      /// <param name="macByte"></param>
      /// <returns>Eine MAC-Adresse als String.</returns>
      private static string AddLeadingZero(string macByte)
      {
         if (macByte.Length == 1)
            return "0" + macByte;
         else
            return macByte;
      }
   }
}
