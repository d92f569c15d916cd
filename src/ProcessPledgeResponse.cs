using System;
using System.Collections.Specialized;
using System.Data;
using Newtonsoft.Json.Linq;

namespace FT.PGBL.PledgeProcess
{
    public class ProcessPledgeResponse
    {
        // Reads the depository's post. pledgeresdtls is a JSON array with an object per ISIN
        // (isin, quantity, status); a value that is not throws. Table 0, "Messge", holds the message
        // for the user; table 1, "Response", a row per ISIN with the depository's own status.
        public static DataSet ProcessResponse(String strDepository, String strReqId, NameValueCollection frmColl, String strExtra)
        {
            JArray jaIsins = JArray.Parse(Convert.ToString(frmColl["pledgeresdtls"]));
            DataTable dtResponse = new DataTable("Response");
            dtResponse.Columns.Add("ISIN");
            dtResponse.Columns.Add("Quantity");
            dtResponse.Columns.Add("Status");
            int intAccepted = 0;
            foreach (JToken jtIsin in jaIsins)
            {
                String strStatus = Convert.ToString(jtIsin["status"]);
                // Accepted is a depository "Success" in any case, the rule the page's grid shows.
                if (strStatus.ToUpper() == "Success".ToUpper())
                {
                    intAccepted++;
                }
                dtResponse.Rows.Add(Convert.ToString(jtIsin["isin"]), Convert.ToString(jtIsin["quantity"]), strStatus);
            }
            DataTable dtMessage = new DataTable("Messge");
            dtMessage.Columns.Add("Message");
            dtMessage.Rows.Add("Pledge request " + strReqId + ": " + intAccepted + " of " + dtResponse.Rows.Count + " ISINs accepted by " + strDepository);
            DataSet dsValues = new DataSet();
            dsValues.Tables.Add(dtMessage);
            dsValues.Tables.Add(dtResponse);
            return dsValues;
        }
    }
}
