<%@ Page Language="C#" AutoEventWireup="true" Inherits="PledgeCDSLResponse" %>
<!DOCTYPE html>
<html>
<head><title>Pledge response</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnlResp" runat="server">
            <div id="divMessage" runat="server"><%= strMessage %></div>
            <div id="edisdata" runat="server"></div>
            <asp:GridView ID="grdResp" runat="server" OnRowDataBound="grdResp_RowDataBound" />
            <asp:HiddenField ID="MTFResponse" runat="server" />
            <asp:Button ID="btn_ok" runat="server" Text="OK" />
        </asp:Panel>
    </form>
</body>
</html>
