using System;
using System.Collections.Generic;
using System.Text;

namespace MELDEVO.Network.UDP.ServiceMessages
{
   /// <summary>
   /// Stellt die Basis von MessageData und UpgrateStatusData bereit.
   /// </summary>
   public class ServiceData
   {
      /// <summary>
      /// Liefert den ersten Text-Datenabschnitt bis \0 in der byte[].
      /// </summary>
      /// <param name="p_data">Enthält immer den verfügbaren abzuarbeitenden byte[].</param>
      /// <returns>String mit dem Text des ersten Datenabschnitts bis \0.</returns>
      internal static string GetFirstStringInByteArray(ref List<byte> p_data)
      {
            // indexText counts the terminating 0 as well, so the rest starts after it.
            int indexText = 0;
            List<byte> tmpData = new List<byte>();
            foreach (byte val in p_data)
            {
               indexText++;
               if (val == 0)
                  break;
               else
                  tmpData.Add(val);
            }

            string returnValue = "";
            if (tmpData.Count > 0)
               returnValue = new UTF8Encoding().GetString(tmpData.ToArray());

            //Korrigiert den byte[], nun ohne den ersten Datenabschnitt.
            if (indexText < p_data.Count)
               p_data = p_data.GetRange(indexText, p_data.Count - indexText);

            return returnValue;
      }
      /// <summary>
      /// Liefert die ersten "p_count" bytes.
      /// </summary>
      /// <param name="p_data">List&lt;byte&gt;</param>
      /// <param name="p_count">Anzahl der gewünschten byte</param>
      /// <returns></returns>
      internal static byte[] GetFirstBytes(ref List<byte> p_data, int p_count)
      {
         //Lieferung der ersten p_count bytes
         byte[] arrayData = p_data.GetRange(0, p_count).ToArray();

         //Korrigiert den byte[], nun ohne den ersten Datenabschnitt.
         p_data = p_data.GetRange(p_count, p_data.Count - p_count);

         return arrayData;
      }
   }
}
