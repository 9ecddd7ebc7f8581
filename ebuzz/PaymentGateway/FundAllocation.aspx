<%@ Page Language="C#" MasterPageFile="~/eBuzz.master" Inherits="PaymentGateway_FundAllocation" Title="Fund Allocation" %>
<%@ Register TagPrefix="ft" Namespace="FTWebControl" Assembly="FTWebControl" %>
<%@ Register TagPrefix="eb" Namespace="eBuzz.Controls" Assembly="eBuzz" %>
<asp:Content ID="cntMain" ContentPlaceHolderID="cphMain" runat="server">
<script type="text/javascript">
    function EditCurrentAllocatoin(sno, fundType, indent, memo, productId, toRegionId, fromRegionId, openingBalance, fromClose, toClose, toOpeningBalance, fromCents, toCents) {
        var types = document.getElementsByName('<%= rdbFundType.UniqueID %>');
        for (var i = 0; i < types.length; i++) types[i].checked = types[i].value == fundType;
        return true;
    }
    function Getvalues(row) {
        var amount = document.getElementById('<%= txtPeriodAmount.ClientID %>');
        if (amount) amount.value = document.getElementById('<%= dgPeriodicity.ClientID %>').rows[row + 1].cells[3].innerHTML;
        return false;
    }
</script>
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:MultiView ID="uvAccessDenied" runat="server" ActiveViewIndex="0">
<asp:View ID="vwAccessAllowed" runat="server">
    <asp:MultiView ID="uvErrMess" runat="server"><asp:View ID="vwNoError" runat="server" /></asp:MultiView>
    <asp:MultiView ID="mvwProdPeriodicity" runat="server">
    <asp:View ID="vwProdAccessDenied" runat="server"><p class="error">You have no access to payment gateway products. Please contact Admin.</p></asp:View>
    <asp:View ID="vwErrorMessage" runat="server"><p class="error">More than one payment gateway product is mapped to you. Please contact Admin.</p></asp:View>
    <asp:View ID="vwProduct" runat="server">
    <asp:Panel ID="pnlcover" runat="server">
        <div id="tdMenu" runat="server"><a href="FundAllocation.aspx">Fund Allocation</a></div>
        <asp:UpdatePanel ID="udtpnlProducts" runat="server" UpdateMode="Conditional"><ContentTemplate>
            Product Type <asp:DropDownList ID="ddlProductType" runat="server" />
            <asp:Button ID="btnView" runat="server" Text="View" OnClick="btnView_Click" />
            <eb:dsProduct ID="dsProduct1" runat="server" />
        </ContentTemplate><Triggers><asp:PostBackTrigger ControlID="btnView" /></Triggers></asp:UpdatePanel>
        <asp:MultiView ID="uvErrMessPaymenetReport" runat="server">
            <asp:View ID="vwNoReportMessage" runat="server" />
            <asp:View ID="vwReportMessage" runat="server"><asp:Label ID="lblMessagePaymenetReport" runat="server" CssClass="error" /></asp:View>
        </asp:MultiView>
        <asp:MultiView ID="uvPaymentReport" runat="server" ActiveViewIndex="1">
        <asp:View ID="vwNoReport" runat="server" />
        <asp:View ID="vwReport" runat="server">
            <h4>Current Allocation</h4>
            <asp:DataGrid ID="dgCurrentAllocation" runat="server" AutoGenerateColumns="false" CssClass="grid"
                OnItemDataBound="dgCurrentAllocation_ItemDataBound" OnItemCommand="dgCurrentAllocation_ItemCommand" OnPreRender="dgCurrentAllocation_DataBound">
                <Columns>
                    <asp:TemplateColumn HeaderText="S.No"><ItemTemplate>
                        <asp:Label ID="lblSno" runat="server" Text='<%# Eval("Sno") %>' />
                        <asp:Label ID="ChildlblFundType" runat="server" Visible="false" Text='<%# Eval("FundType") %>' />
                        <asp:Label ID="ChildlblIndent" runat="server" Visible="false" Text='<%# Eval("Indent") %>' />
                        <asp:Label ID="ChildlblMemo" runat="server" Visible="false" Text='<%# Eval("Memo") %>' />
                        <asp:Label ID="ChildlblProductId" runat="server" Visible="false" Text='<%# Eval("ProductId") %>' />
                        <asp:Label ID="ChildlblToRegionId" runat="server" Visible="false" Text='<%# Eval("ToRegionId") %>' />
                        <asp:Label ID="ChildlblFromRegionId" runat="server" Visible="false" Text='<%# Eval("FromRegionId") %>' />
                        <asp:Label ID="ChildlblOpeningBalance" runat="server" Visible="false" Text='<%# Eval("OpeningBalance") %>' />
                        <asp:Label ID="ChildlblFromClose" runat="server" Visible="false" Text='<%# Eval("Fromclose") %>' />
                        <asp:Label ID="ChildlblToClose" runat="server" Visible="false" Text='<%# Eval("Toclose") %>' />
                        <asp:Label ID="ChildlblToOpeningBalance" runat="server" Visible="false" Text='<%# Eval("ToOpeningBalance") %>' />
                        <asp:Label ID="ChildlblFromCents" runat="server" Visible="false" Text='<%# Eval("FromCents") %>' />
                        <asp:Label ID="ChildlblToCents" runat="server" Visible="false" Text='<%# Eval("ToCents") %>' />
                    </ItemTemplate></asp:TemplateColumn>
                    <asp:TemplateColumn HeaderText="Fund Type"><ItemTemplate><asp:Label ID="lblFundType" runat="server" Text='<%# Eval("FundType") %>' /></ItemTemplate></asp:TemplateColumn>
                    <asp:BoundColumn DataField="RegionName" HeaderText="Region" />
                    <asp:BoundColumn DataField="ProductName" HeaderText="Product" />
                    <asp:BoundColumn DataField="OpeningBalance" HeaderText="Opening Balance" />
                    <asp:BoundColumn DataField="Indent" HeaderText="Indent" />
                    <asp:BoundColumn DataField="NetBalance" HeaderText="Net Balance" />
                    <asp:BoundColumn DataField="Fromclose" HeaderText="From Closing" />
                    <asp:BoundColumn DataField="Toclose" HeaderText="To Closing" />
                    <asp:TemplateColumn HeaderText="Action"><ItemTemplate><span id="spnAction" runat="server"><asp:LinkButton ID="lnkEdit" runat="server"
                        CommandName="Edit" CommandArgument='<%# Eval("PgTransactionId") %>' Text="Edit" /></span></ItemTemplate></asp:TemplateColumn>
                </Columns>
            </asp:DataGrid>
            <h4>Funds Released</h4>
            <asp:RadioButtonList ID="rdbTransactionType" runat="server" AutoPostBack="true" RepeatDirection="Horizontal"
                OnSelectedIndexChanged="rdbTransactionType_SelectedIndexChanged">
                <asp:ListItem>Release From</asp:ListItem><asp:ListItem>Release To</asp:ListItem>
            </asp:RadioButtonList>
            <asp:Label ID="lblTransacionType" runat="server" />
            <asp:DataGrid ID="dgFundsReleased" runat="server" AutoGenerateColumns="false" CssClass="grid"
                OnItemDataBound="dgFundsReleased_ItemDataBound" OnPreRender="dgFundsReleased_PreRender">
                <Columns>
                    <asp:BoundColumn DataField="FundType" HeaderText="Fund Type" />
                    <asp:BoundColumn DataField="ToRegion" HeaderText="To Region" />
                    <asp:BoundColumn DataField="FromRegion" HeaderText="From Region" />
                    <asp:BoundColumn DataField="ProductName" HeaderText="Product" />
                    <asp:BoundColumn DataField="OpeningBalance" HeaderText="Opening Balance" />
                    <asp:BoundColumn DataField="Indent" HeaderText="Indent" />
                    <asp:BoundColumn DataField="NetBalance" HeaderText="Net Balance" />
                    <asp:BoundColumn DataField="Fromclose" HeaderText="From Closing" />
                    <asp:BoundColumn DataField="Toclose" HeaderText="To Closing" />
                </Columns>
            </asp:DataGrid>
            <h4>Periodicity Allocation</h4>
            <asp:GridView ID="dgPeriodicity" runat="server" AutoGenerateColumns="false" CssClass="grid" OnRowDataBound="dgFundAllocation_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="FromBalancePeriodicity" HeaderText="From Periodicity" />
                    <asp:BoundField DataField="ToBalancePeriodicity" HeaderText="To Periodicity" />
                    <asp:BoundField DataField="MoveToPeriodicity" HeaderText="Status" />
                    <asp:BoundField DataField="Amount" HeaderText="Amount" />
                    <asp:BoundField DataField="CreatedBy" HeaderText="Created By" />
                    <asp:BoundField DataField="CreatedDate" HeaderText="Created Date" />
                </Columns>
            </asp:GridView>
        </asp:View>
        </asp:MultiView>
        <asp:UpdatePanel ID="udtpnlmain" runat="server" UpdateMode="Conditional"><ContentTemplate>
            <asp:HiddenField ID="hFromEditMode" runat="server" />
            <div id="ValidateData" runat="server" class="error"></div>
            Fund Type <asp:RadioButtonList ID="rdbFundType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                <asp:ListItem>Opening Balance</asp:ListItem><asp:ListItem>Indent</asp:ListItem>
            </asp:RadioButtonList>
            <asp:MultiView ID="mvwPaymentGateway" runat="server" ActiveViewIndex="0">
            <asp:View ID="vwPeriodicity" runat="server">
                <div id="tblPeriodicity" runat="server">
                    <h4>Move Periodicity Balance</h4>
                    Move From <asp:DropDownList ID="ddlMoveFromPeriod" runat="server">
                        <asp:ListItem Value="0">Select</asp:ListItem><asp:ListItem Value="1">Daily</asp:ListItem>
                        <asp:ListItem Value="2">Weekly</asp:ListItem><asp:ListItem Value="3">Monthly</asp:ListItem>
                    </asp:DropDownList>
                    <span id="FTWebLiteral9" runat="server">From Balance</span> <ft:FTWebLabel ID="lblFromBalancePeriod" runat="server" />
                    <span id="FTWebLiteral10" runat="server">Move To</span> <asp:DropDownList ID="ddlMoveToPeriod" runat="server" AutoPostBack="true"
                        OnSelectedIndexChanged="ddlMoveToPeriodicity_SelectedIndexChanged">
                        <asp:ListItem Value="0">Select</asp:ListItem><asp:ListItem Value="1">Daily</asp:ListItem>
                        <asp:ListItem Value="2">Weekly</asp:ListItem><asp:ListItem Value="3">Monthly</asp:ListItem>
                    </asp:DropDownList>
                    <span id="FTWebLiteral11" runat="server">To Balance</span> <ft:FTWebLabel ID="lblToBalancePeriod" runat="server" />
                    <span id="FTWebLiteral12" runat="server">Amount</span> <asp:TextBox ID="txtPeriodAmount" runat="server" />
                    <div id="Div1" runat="server">
                        <ft:FTWebButton ID="btnSubmitPeriod" runat="server" Text="Submit" OnClick="btnSubmitPeriodicity_Click" />
                        <ft:FTWebButton ID="btnClearPeriod" runat="server" Text="Clear" OnClientClick="this.form.reset(); return false;" />
                        <ft:FTWebButton ID="btnRefreshPeriod" runat="server" Text="Refresh" />
                    </div>
                    <ft:FTWebLabel ID="lblPeriodMessage" runat="server" />
                    <div id="lblMessage" runat="server" class="error"></div>
                    <asp:HiddenField ID="btnSubmittedPeriodictyAllocation" runat="server" />
                </div>
            </asp:View>
            <asp:View ID="vwFund" runat="server">
                <h4>Fund Allocation</h4>
                <table>
                    <tr><td>Product</td><td><asp:RadioButtonList ID="rdoProducts" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="11">NSE Cash</asp:ListItem><asp:ListItem Value="12">BSE Cash</asp:ListItem>
                        <asp:ListItem Value="21">MCX Futures</asp:ListItem><asp:ListItem Value="31">NSE Currency</asp:ListItem>
                    </asp:RadioButtonList></td></tr>
                    <tr><td>To Region</td><td><asp:DropDownList ID="ddlToRegion" runat="server">
                        <asp:ListItem Value="1">Head Office</asp:ListItem><asp:ListItem Value="2">North</asp:ListItem>
                        <asp:ListItem Value="3">South</asp:ListItem><asp:ListItem Value="4">West</asp:ListItem>
                    </asp:DropDownList></td></tr>
                    <tr><td>Closing Balance</td><td><asp:Label ID="lblClosingBalance" runat="server" /> To: <asp:Label ID="lblToClosingBalance" runat="server" /></td></tr>
                    <tr><td>Net Balance</td><td><asp:TextBox ID="txtNetBalance" runat="server" /></td></tr>
                    <tr><td>Cents</td><td id="tdHideCentValues" runat="server">From <asp:TextBox ID="txtFromCents" runat="server" /> To <asp:TextBox ID="txtToCents" runat="server" /></td></tr>
                </table>
                <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                <asp:HiddenField ID="btnSubmittedPaymentGateway" runat="server" />
            </asp:View>
            </asp:MultiView>
        </ContentTemplate><Triggers><asp:PostBackTrigger ControlID="btnSubmitPeriod" /></Triggers></asp:UpdatePanel>
        <asp:HiddenField ID="SplitPageIndex" runat="server" />
    </asp:Panel>
    </asp:View>
    </asp:MultiView>
</asp:View>
<asp:View ID="vwAccessDeniedPage" runat="server" />
</asp:MultiView>
</asp:Content>
