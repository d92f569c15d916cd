/*
 * Receives the CDSL pledge result posted to this page as a form, passes it to
 * ProcessPledgeResponse.ProcessResponse, and shows the returned DataSet through a grid, a hidden
 * JSON field and a message. Work happens only on the first load, and only when the form carries
 * reqid, pledgeidentifier and pledgeresdtls. Binding the grid raises grdResp_RowDataBound once per
 * row, which rewrites the status column. Any exception is logged and replaced by a generic failure
 * message.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Data;
using FT.GenericBL;
using FT.Constant;
using Newtonsoft.Json;
using System.Web.UI.WebControls;
using FT.PGBL.PledgeProcess;

public class PledgeCDSLResponse : System.Web.UI.Page
{
    /// <summary>
    /// strMessage stays empty unless Page_Load sets it from the Messge table or from the catch
    /// block.
    /// </summary>
    public String strMessage = String.Empty, strEncPledgeResp = String.Empty, strPledgeResp = String.Empty;    
    protected System.Web.UI.WebControls.Panel pnlResp;
    protected System.Web.UI.WebControls.Button btn_ok;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
    protected System.Web.UI.HtmlControls.HtmlGenericControl edisdata;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.GridView grdResp;
    protected System.Web.UI.WebControls.HiddenField MTFResponse;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        
        Dictionary<String, String> dcErrorCodes = (Dictionary<String, String>)System.Web.HttpContext.Current.Cache["PledgeCDSLErrorCodes"];        
        NameValueCollection frmColl = new NameValueCollection();
        PledgeProcess.CDSLPledgeResponse plResp = new PledgeProcess.CDSLPledgeResponse();
        try
        {
            if (!IsPostBack)
            {
                DataSet dsValues = new DataSet();
                if (Request.Form != null && Request.Form.Keys.Count > 0)
                {
                    ErrorLog.WriteLog("PledgeCDSLResponse.aspx", "Page_Load", "CDSL Pledge response:" + Request.Form.ToString());
                    frmColl = Request.Form;
                    // All three keys are required; if any is missing, nothing is bound and no
                    // message is set.
                    if (frmColl.AllKeys.Contains("reqid") && frmColl.AllKeys.Contains("pledgeidentifier") && frmColl.AllKeys.Contains("pledgeresdtls"))
                    {
                        dsValues = ProcessPledgeResponse.ProcessResponse(Constants.C_S_CDSL, Convert.ToString(frmColl["reqid"]), frmColl, "");
                        // The check is on the table named Response, but the table at index 1 is
                        // what gets serialized and bound.
                        if (dsValues.Tables.Contains("Response") && dsValues.Tables["Response"].Rows.Count > 0)
                        {
                            // The same table goes to the hidden field as JSON and to the grid.
                            MTFResponse.Value = JsonConvert.SerializeObject(dsValues.Tables[1]);
                            grdResp.DataSource = dsValues.Tables[1];
                            grdResp.DataBind();
                        }
                        if (dsValues.Tables.Contains("Messge") && dsValues.Tables["Messge"].Rows.Count > 0)
                        {
                            // Only the first cell of the first row is used as the message.
                            strMessage = Convert.ToString(dsValues.Tables["Messge"].Rows[0][0]);
                        }
                    }
                }
                
            }
       

        }        
        catch (Exception ex)
        {
            plResp.status = "Failure";
            plResp.depository = Constants.C_S_CDSL;
            // If the failure happens before the form is copied, frmColl is still empty and the
            // indexer gives null.
            plResp.reqId = Convert.ToString(frmColl["reqid"]); 
            strMessage = "Your Pledge request is failed due to some error, Kindly contact the Administrator";
            // Only the exception message is logged, not the stack trace.
            ErrorLog.WriteLog("PledgeCDSLResponse.aspx", "CDSL Pledge Response Exceeption: ", ex.Message);
        }       

    }

    protected void grdResp_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            // Header and footer rows are left as they are.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The status sits in the third cell and is compared case-insensitively, so
                // "success" becomes "INPROGRESS". Any other value, including an empty cell,
                // becomes "FAILURE".
                if (e.Row.Cells[2].Text.ToUpper() == "Success".ToUpper())
                {
                    e.Row.Cells[2].Text = "InProgress".ToUpper();
                }
                else
                {
                    e.Row.Cells[2].Text = "Failure".ToUpper();
                }
            }
        }
        catch (Exception ex)
        {
            // A failure is logged per row, and binding of the other rows goes on.
            ErrorLog.WriteLog("PledgeCDSLResponse.aspx", "grdResp_RowDataBound ", ex.Message);
        }
    }
}
