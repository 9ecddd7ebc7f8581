<%@ Page Title="" Language="C#" MasterPageFile="~/NuevoMaster.Master" AutoEventWireup="true"
    CodeFile="FundallocationtabletV2.aspx.cs" Inherits="PaymentGateway_FundAllocation" ValidateRequest="false"
    EnableEventValidation="false" %>
<%@ Register Assembly="FTWebControl" Namespace="FTWebControl" TagPrefix="FTWeb" %>
<%@ Import Namespace="System.Data" %> 

<asp:Content ID="Content1" runat="server" ContentPlaceHolderID="ContentPlaceHolder1">
  <head runat="server">
        <title>Fund Allocation Tablet</title>
        <meta http-equiv="X-UA-Compatible" content="IE=edge">
        <script type="text/javascript" src="/scripts/fundinvestmentv2.js?v=2.0"></script>
        <script type="text/javascript" src="/scripts/underscore.js?v=2.1"></script>
</head>
                                                        <td style="display: none;">
                                                            <asp:FileUpload ID="filAddtnDoc" runat="server" EnableViewState="false" />
                                                            <asp:RegularExpressionValidator ID="rexFileAddtnDoc" runat="server" ControlToValidate="filAddtnDoc"
                                                                ErrorMessage="Attach Additional Pdf" ValidationExpression=".*(\.pdf|\.html)"></asp:RegularExpressionValidator></td>
                                                        <td style="display: none;">
                                                            <asp:FileUpload ID="filAppForm" runat="server" EnableViewState="false" />

                                                            <asp:RegularExpressionValidator ID="rexFileAppForm" runat="server" ControlToValidate="filAppForm"
                                                                ErrorMessage="Attach Application Form Pdf" ValidationExpression=".*(\.pdf|\.html)"></asp:RegularExpressionValidator></td>
                                                        <td style="display: none;">
                                                            <asp:FileUpload ID="filProspectus" runat="server" EnableViewState="false" />

                                                            <asp:RegularExpressionValidator ID="rexfilProspectus" runat="server" ControlToValidate="filProspectus"
                                                                ErrorMessage="Attach Prospectus Pdf" ValidationExpression=".*(\.pdf|\.html)"></asp:RegularExpressionValidator></td>
                                                    </tr>
                                                    <tr>
                                                        <td style="display: none;">
                                                            <asp:FileUpload ID="filSummDoc" runat="server" EnableViewState="false" />

                                                            <asp:RegularExpressionValidator ID="rexFilMarcomDoc" runat="server" ControlToValidate="filSummDoc"
                                                                ErrorMessage="Attach Summary Doc Pdf" ValidationExpression=".*(\.pdf|\.html)"></asp:RegularExpressionValidator></td>
                                                    </tr>
                                                    </tr>
                                                    <tr>
                                                        <td style="display: none;">
                                                            <asp:Button ID="btnSubmitFiles" runat="server" Text="Upload" CssClass="btn" OnClientClick="return DeleteFiles();"
                                                                OnClick="btnSubmitFiles_Click" />
                                                        </td>
                                                        <td style="display: none;">
                                                            <asp:Label ID="lblOrderNoDump" CssClass="label" Font-Size="0pt" Width="0pt" Visible="true"
                                                                runat="server"></asp:Label>
                                                            <asp:Label ID="lblOrderDump" runat="server" Font-Size="0pt" Width="0pt"></asp:Label>
                                                        </td>
                                                        <td style="display: none;">
                                                            <asp:Label ID="lblFileRef1Dump" runat="server" Font-Size="0pt" Width="0pt"></asp:Label>
                                                            <asp:Label ID="lblFileRef2Dump" runat="server" Font-Size="0pt" Width="0pt"></asp:Label>
                                                            <asp:Label ID="lblAddtnlDocRefDump" runat="server" Font-Size="0pt" Width="0pt"></asp:Label>
                                                            <asp:Label ID="lblFileRef3Dump" runat="server" Font-Size="0pt" Width="0pt"></asp:Label>
                                                            <asp:Label ID="lblFileRef4Dump" runat="server" Font-Size="0pt" Width="0pt"></asp:Label>
                                                            <asp:Label ID="lblFileRef5Dump" runat="server" Font-Size="0pt" Width="0pt"></asp:Label>

                                                            <asp:Label ID="lblMsgFiles" runat="server" Text=""></asp:Label>
                                                        </td>
                                                        <td style="display: none;">
                                                            <asp:GridView ID="grdDocList" runat="server" CssClass="fstQueryTable" BorderWidth="0px"
                                                                Width="100%" AutoGenerateColumns="False" Font-Bold="False" DataKeyNames="preformFileReference"
                                                                OnRowDataBound="grdDocList_RowDataBound">
                                                                <PagerSettings Mode="NumericFirstLast" />
                                                                <RowStyle CssClass="ftAltRowColor" />
                                                                <Columns>
                                                                    <asp:BoundField DataField="preformFileReference" HeaderText="preformFileReference"
                                                                        ReadOnly="True" InsertVisible="False" Visible="False"></asp:BoundField>
                                                                    <asp:BoundField DataField="localFileReference" HeaderText="localFileReference" ReadOnly="True"
                                                                        InsertVisible="False" Visible="False"></asp:BoundField>
                                                                    <asp:BoundField DataField="preformDocRef" HeaderText="Document Reference" ReadOnly="True"
                                                                        InsertVisible="False" Visible="True"></asp:BoundField>
                                                                    <asp:BoundField DataField="preformDescription" HeaderText="Document Name" ReadOnly="True"
                                                                        InsertVisible="False"></asp:BoundField>
                                                                    <asp:TemplateField HeaderText="File Name">
                                                                        <ItemTemplate>
                                                                            <asp:LinkButton ID="lnkDocView" runat="server" CssClass="link_button" Text='<%# Eval("preformFileName") %>'
                                                                                CommandName='<%# Eval("preformFileName") %>' Font-Bold="True" ForeColor="#004080"
                                                                                BackColor="Transparent" Font-Underline="True" />
                                                                        </ItemTemplate>
                                                                    </asp:TemplateField>
                                                                </Columns>
                                                                <HeaderStyle CssClass="ftHeader" HorizontalAlign="Center" Font-Bold="True" />
                                                            </asp:GridView>
                                                        </td>
                                                    </tr>
                                                </table>
                                            </div>
                                        </td>
                                    </tr>
                                    <tr id="tblStage2" style="display: none">
                                        <td align="left" colspan="2" valign="top">
                                            <div id="dvPopNext3">
                                                <div id="dvNext3_1">
                                                </div>
                                                <div id="dvNext3_2">
                                                </div>
                                            </div>
                                        </td>
                                    </tr>
                                    <tr id="tblStage3" style="display: none">
                                        <td align="left" colspan="2" valign="top">
                                            <div id="dvPopNext2">
                                                <div id="dvNext2_1">
                                                </div>
                                                <div id="dvNext2_2">
                                                </div>
                                            </div>
                                        </td>
                                    </tr>
                                </table>
                            </td>
                            <td style="display: none;">
                                <asp:Label ID="lblTransNo" Text="47915" runat="server" EnableViewState="false"></asp:Label>
                            </td>
                            <td style="display: none;">
                                <asp:Label ID="lblMessage" runat="server" CssClass="label"></asp:Label>
                            </td>
                        </tr>
                    </table>
                    </td>
                    </tr>
                    <!-- New Upload Page-->                    
                    <tr>
                        <td style="display: none">
                            <table width="100%" border="0" cellspacing="0" cellpadding="0">
                                <tr>
                                    <td colspan="3" style="height: 16px">
                                        <div style="text-align: center" id="dvErrorMsg">
                                            <span class="label" font-bold="True" id="lblErrorMsg"></span>
                                            <br />
                                            <br />
                                        </div>
                                    </td>
                                </tr>
                                <tr>
                                    <td valign="top">
                                        <asp:FTWebLabel ID="lblSchemeList" runat="server" Text="Scheme list"></asp:FTWebLabel>
                                        <asp:DropDownList ID="ddlSchemeList" runat="server" DataSourceID="sdsCoBankAccount"
                                            DataTextField="CashSchemeCode" DataValueField="CAId" Width="157px" AutoPostBack="True"
                                            OnSelectedIndexChanged="ddlSchemeList_SelectedIndexChanged" Height="19px">
                                        </asp:DropDownList>
                                        <asp:Label ID="lblSchemeAccount" runat="server" Text="" ForeColor="Red"></asp:Label>
                                        <br />
                                        <asp:Label ID="lblAmount" CssClass="label" runat="server" Text="Amount (Rs.)"></asp:Label>
                                        <asp:TextBox ID="txtPayAmount" runat="server" CssClass="textbox" MaxLength="18"></asp:TextBox><br />
                                        <asp:Label ID="lblInstrumentType" runat="server" CssClass="label" Text="Instrument Type"></asp:Label>
                                        <font face="Arial, Helvetica, sans-serif" color="#000000" style="font-size: 7pt">
                                            <asp:DropDownList ID="ddlInstrumentType" runat="server" Width="157px" AppendDataBoundItems="True">
                                                <asp:ListItem Text="-Select-" Value=""></asp:ListItem>
                                                <asp:ListItem Text="Online" Value="ON"></asp:ListItem>
                                            </asp:DropDownList>
                                        </font>
                                        <br />
                                        <asp:Label ID="lblInstrDate" runat="server" CssClass="label" Text="Transaction Date"></asp:Label>
                                        <asp:FTWebLabel ID="hdInstrDate" Width="60px" runat="server"></asp:FTWebLabel>
                                        <br />
                                    </td>
                                    <td valign="top">
                                        <input id="hdSchemeName" runat="server" type="hidden" name="hdSchemeName" />
                                        <input type="hidden" runat="Server" id="hdPayAmtMin" name="hdMinPayAmt" />
                                        <asp:Label ID="lblPayAmtMin" CssClass="label" runat="server" Text=""></asp:Label><br />
                                        <input type="hidden" runat="Server" id="hdPayAmtMax" name="hdMaxPayAmt" />
                                        <asp:Label ID="lblPayAmtMax" CssClass="label" runat="server" Text=""></asp:Label><br />
                                        <input type="hidden" runat="Server" id="hdPayAmtMultiple" name="hdPayAmtMultiple" />
                                        <asp:Label ID="lblPayAmtMultiple" CssClass="label" runat="server" Text=""></asp:Label>
                                        <asp:Label ID="lblYesBankMsg" runat="server" EnableViewState="false"></asp:Label>
                                        <br />
                                        <asp:Label ID="lblInstrumentDate" CssClass="label" runat="server" Text="Instrument Date"></asp:Label>
                                        <asp:TextBox ID="txtInstrDate" runat="server" CssClass="textbox" Width="77px"></asp:TextBox>
                                        <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtInstrDate"
                                            Format="dd-MMM-yyyy">
                                        </ajaxToolkit:CalendarExtender>
                                        <br />
                                        <asp:Label ID="lblBank" Text="Bank Name" CssClass="label" runat="server"></asp:Label>&nbsp;
                                        <asp:DropDownList ID="ddlBankName" runat="server" Width="157px" AppendDataBoundItems="True">
                                            <asp:ListItem Text="-Select-" Value=""></asp:ListItem>
                                            <asp:ListItem Text="YESBANK" Value="YESBANK"></asp:ListItem>
                                        </asp:DropDownList>
                                        <br />
                                        <br />
                                    </td>
                                </tr>
                                <tr>
                                    <td colspan="3">
                                        <div style="text-align: center">
                                            <input type="button" runat="server" class="btn1" value="Back" id="btnBack" onclick="javascript:window.close();" />
                                        </div>
                                    </td>
                                </tr>
                        </td>
                    </tr>
                    <tr>
                        <td>
                            <div id="tblProduct" runat="server">
                                <div class="clear container clearfix pT1 fs11">
                                    <div class="col_1_1 first">
                                        <asp:GridView ID="gvProductBalance" runat="server" AutoGenerateColumns="False" CssClass="fstQueryTable"
                                            BorderWidth="1px" Width="100%" DataKeyNames="PgaStatus,PgaStatusRemarks" Font-Size="7pt">
                                            <AlternatingRowStyle CssClass="ftAltRowColor"></AlternatingRowStyle>
                                            <RowStyle CssClass="ftRowColor"></RowStyle>
                                            <EmptyDataTemplate>
                                                <asp:DataGrid ID="dgProductBalance" runat="server" AutoGenerateColumns="False" CssClass="fstQueryTable"
                                                    Font-Size="7pt">
                                                    <HeaderStyle HorizontalAlign="Center" Font-Bold="True" CssClass="ftHeader"></HeaderStyle>
                                                    <ItemStyle Horizontalalign="Left" />
                                                </asp:DataGrid>
                                            </EmptyDataTemplate>
                                            <SelectedRowStyle Font-Underline="False"></SelectedRowStyle>
                                            <Columns>
                                                <asp:BoundField DataField="PgaAssetGroupName" HeaderText="Category Name"></asp:BoundField>
                                                <asp:BoundField DataField="BALANCE" HeaderText="Amount" DataFormatString="{0:N}">
                                                    <HeaderStyle HorizontalAlign="Right" />
                                                    <ItemStyle HorizontalAlign="Right" />
                                                </asp:BoundField>
                                                <asp:BoundField DataField="InstallmentAmount" HeaderText="Installment Amt." DataFormatString="{0:N}">
                                                    <HeaderStyle HorizontalAlign="Right" />
                                                    <ItemStyle HorizontalAlign="Right" />
                                                </asp:BoundField>
                                                <asp:BoundField DataField="unitBal" HeaderText="Unit Bal"></asp:BoundField>
                                                <asp:BoundField DataField="PendingTransactions" HeaderText="Pending"></asp:BoundField>
                                            </Columns>
                                            <HeaderStyle CssClass="ftHeader" HorizontalAlign="Center" Font-Bold="True" />
                                        </asp:GridView>
                                    </div>
                                    <div class="clear"></div>
                                </div>
                                <div id="dvAllocateFund" runat="server" class="clear container clearfix pT1 fs11">
                                        <div class="col_1_2 first pT2">
                                            <label id="lblAMC" runat="server" class="label">Withdraw From</label>
                                            <asp:DropDownList ID="ddlMoveFrom" runat="server" AutoPostBack="True" CssClass="textbox-drp"
                                                OnSelectedIndexChanged="ddlMoveFrom_SelectedIndexChanged">
                                            </asp:DropDownList>
                                        </div>
                                        <div class="col_1_2 last pT2">
                                            <label id="FTWebLiteral1" runat="server" class="label">Balance (Rs.):</label>
                                            <asp:FTWebLabel ID="lblFromBalance" runat="server" Text="0.00"></asp:FTWebLabel>
                                        </div>
                                        <div class="clear"></div>
                                        <div class="col_1_2">
                                            <label id="FTWebLiteral2" runat="server" class="label">Move To</label>
                                            <asp:DropDownList ID="ddlMoveTo" runat="server" CssClass="textbox-drp">
                                            </asp:DropDownList>
                                        </div>
                                        <div class="col_1_2 last pT2">
                                            <label id="FTWebLiteral3" runat="server">Balance (Rs.):</label>
                                            <asp:FTWebLabel ID="lblToBalance" runat="server" Text="0.00"></asp:FTWebLabel>
                                        </div>
                                        <div class="clear"></div>
                                        <div class="col_1_2">
                                            <label id="FTWebLiteral4" runat="server">Amount (Rs.):</label>
                                            <asp:TextBox ID="txtAllocAmount" runat="server" MaxLength="12"></asp:TextBox>
                                        </div>

                                        <input type="hidden" id="hdFromPeriodicity" runat="server" />
                                        <input type="hidden" id="hdToPeriodicity" runat="server" />

                                        <div class="col_1_2 last">
                                            <input type="button" id="btnSubmit" runat="server" class="btn" value="Submit" onclick="javascript:return Submit();" />
                                            <asp:FTWebButton ID="btnSubmitTemp" runat="server" CssClass="btn" Text="Submit" OnClick="btnSubmit_Click"
                                                Style="display:none" />

                                            <asp:FTWebButton ID="btnClear" runat="server" CssClass="btn1" Text="Clear" OnClick="btnClear_Click" />
                                            <asp:FTWebButton ID="btnRefresh" runat="server" CssClass="btn1" Text="Refresh" OnClick="btnRefresh_Click" />
                                        </div>
                                </div>
                            </div>
                            <div class="clear container clearfix pT1 fs11">
                                    <div class="col_1_2">
                                        <asp:Label ID="lblWithdrawFrom" runat="server" Text="Withdraw From"></asp:Label>
                                        <asp:DropDownList ID="ddlWDFrom" AutoPostBack="true" OnSelectedIndexChanged="ddlWDFrom_SelectedIndexChanged"
                                            runat="server">
                                        </asp:DropDownList>
                                    </div>
                                    <div class="col_1_2 last pT2">
                                        <label id="FTWebLiteral6" runat="server">Balance (Rs.):</label>
                                        <asp:FTWebLabel ID="lblWDBalance" runat="server" Text="0.00" />
                                    </div>
                                    <div class="clear"></div>
                                    <div class="col_1_2">
                                        <label id="FTWebLiteral7" runat="server">Amount (Rs.):</label>
                                        <asp:TextBox ID="txtWDAmount" runat="server" CssClass="textbox" MaxLength="12" />
                                    </div>
                            </div>
                        </td>
                    </tr>
                    </table>
                    </td>
                    </tr>
            </td>
        </tr>
    </table>
</asp:Content>
