<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CalendarControl.cs" Inherits="EvleRex.Core.Calendar" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<style type="text/css">
    .mainPanelCSS { position: absolute; display: none; z-index: 100; background-color: #ffffff; border: 1px solid #808080; }
</style>
<%-- The year's panel refreshes on its own; this panel only for the controls named in its triggers, so the popup stays open while the year changes. --%>
<asp:UpdatePanel ID="calUpdMain" runat="server" UpdateMode="Conditional" ChildrenAsTriggers="false">
    <Triggers>
        <asp:AsyncPostBackTrigger ControlID="imgCalendar" />
        <asp:AsyncPostBackTrigger ControlID="lnk_Jan" />
        <asp:AsyncPostBackTrigger ControlID="lnk_Feb" />
        <asp:AsyncPostBackTrigger ControlID="lnk_Mar" />
        <asp:AsyncPostBackTrigger ControlID="lnk_Apr" />
        <asp:AsyncPostBackTrigger ControlID="lnk_May" />
        <asp:AsyncPostBackTrigger ControlID="lnk_Jun" />
        <asp:AsyncPostBackTrigger ControlID="lnk_Jul" />
        <asp:AsyncPostBackTrigger ControlID="lnk_Aug" />
        <asp:AsyncPostBackTrigger ControlID="lnk_Sep" />
        <asp:AsyncPostBackTrigger ControlID="lnk_Oct" />
        <asp:AsyncPostBackTrigger ControlID="lnk_Nov" />
        <asp:AsyncPostBackTrigger ControlID="lnk_Dec" />
        <asp:AsyncPostBackTrigger ControlID="lnkCurrent" />
    </Triggers>
    <ContentTemplate>
        <asp:TextBox ID="txtDate" runat="server" />
        <asp:ImageButton ID="imgCalendar" runat="server" ImageUrl="Images/calendar.gif" AlternateText="Calendar" OnClick="imgCalendar_Click" />
        <cc1:PopupControlExtender ID="popup1" runat="server" TargetControlID="txtDate" PopupControlID="mainPanel" />
        <asp:Panel ID="mainPanel" runat="server">
            <asp:Table ID="Table1" runat="server">
                <asp:TableRow>
                    <asp:TableCell>
                        <asp:UpdatePanel ID="navUpdPanel" runat="server" UpdateMode="Conditional">
                            <ContentTemplate>
                                <asp:Table ID="Table2" runat="server">
                                    <asp:TableRow>
                                        <asp:TableCell><asp:LinkButton ID="lnkPrevious" runat="server" OnClick="lnkPreviousYear_Click"><asp:Image ID="imgPrev" runat="server" AlternateText="Previous year" /></asp:LinkButton></asp:TableCell>
                                        <asp:TableCell><asp:Label ID="lblYear" runat="server" /></asp:TableCell>
                                        <asp:TableCell><asp:LinkButton ID="lnkNext" runat="server" OnClick="lnkNextYear_Click"><asp:Image ID="imgNext" runat="server" AlternateText="Next year" /></asp:LinkButton></asp:TableCell>
                                    </asp:TableRow>
                                </asp:Table>
                            </ContentTemplate>
                        </asp:UpdatePanel>
                    </asp:TableCell>
                </asp:TableRow>
                <asp:TableRow>
                    <asp:TableCell>
                        <asp:Table ID="tblMonths" runat="server">
                                <asp:TableRow>
                                    <asp:TableCell><asp:Panel ID="div_Jan" runat="server"><asp:LinkButton ID="lnk_Jan" runat="server" Text="Jan" OnClick="monthLnk_Click" /></asp:Panel></asp:TableCell>
                                    <asp:TableCell><asp:Panel ID="div_Feb" runat="server"><asp:LinkButton ID="lnk_Feb" runat="server" Text="Feb" OnClick="monthLnk_Click" /></asp:Panel></asp:TableCell>
                                    <asp:TableCell><asp:Panel ID="div_Mar" runat="server"><asp:LinkButton ID="lnk_Mar" runat="server" Text="Mar" OnClick="monthLnk_Click" /></asp:Panel></asp:TableCell>
                                </asp:TableRow>
                                <asp:TableRow>
                                    <asp:TableCell><asp:Panel ID="div_Apr" runat="server"><asp:LinkButton ID="lnk_Apr" runat="server" Text="Apr" OnClick="monthLnk_Click" /></asp:Panel></asp:TableCell>
                                    <asp:TableCell><asp:Panel ID="div_May" runat="server"><asp:LinkButton ID="lnk_May" runat="server" Text="May" OnClick="monthLnk_Click" /></asp:Panel></asp:TableCell>
                                    <asp:TableCell><asp:Panel ID="div_Jun" runat="server"><asp:LinkButton ID="lnk_Jun" runat="server" Text="Jun" OnClick="monthLnk_Click" /></asp:Panel></asp:TableCell>
                                </asp:TableRow>
                                <asp:TableRow>
                                    <asp:TableCell><asp:Panel ID="div_Jul" runat="server"><asp:LinkButton ID="lnk_Jul" runat="server" Text="Jul" OnClick="monthLnk_Click" /></asp:Panel></asp:TableCell>
                                    <asp:TableCell><asp:Panel ID="div_Aug" runat="server"><asp:LinkButton ID="lnk_Aug" runat="server" Text="Aug" OnClick="monthLnk_Click" /></asp:Panel></asp:TableCell>
                                    <asp:TableCell><asp:Panel ID="div_Sep" runat="server"><asp:LinkButton ID="lnk_Sep" runat="server" Text="Sep" OnClick="monthLnk_Click" /></asp:Panel></asp:TableCell>
                                </asp:TableRow>
                                <asp:TableRow>
                                    <asp:TableCell><asp:Panel ID="div_Oct" runat="server"><asp:LinkButton ID="lnk_Oct" runat="server" Text="Oct" OnClick="monthLnk_Click" /></asp:Panel></asp:TableCell>
                                    <asp:TableCell><asp:Panel ID="div_Nov" runat="server"><asp:LinkButton ID="lnk_Nov" runat="server" Text="Nov" OnClick="monthLnk_Click" /></asp:Panel></asp:TableCell>
                                    <asp:TableCell><asp:Panel ID="div_Dec" runat="server"><asp:LinkButton ID="lnk_Dec" runat="server" Text="Dec" OnClick="monthLnk_Click" /></asp:Panel></asp:TableCell>
                                </asp:TableRow>
                        </asp:Table>
                    </asp:TableCell>
                </asp:TableRow>
                <asp:TableRow>
                    <asp:TableCell>
                        <asp:Label ID="lblCurrentInfo" runat="server" />
                        <asp:Panel ID="div_Current_Panel" runat="server"><asp:LinkButton ID="lnkCurrent" runat="server" OnClick="lnkCurrent_Click" /></asp:Panel>
                    </asp:TableCell>
                </asp:TableRow>
            </asp:Table>
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
