<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CalendarTester.aspx.cs" Inherits="WebApplication1.CalendarTester" %>
<%@ Register Src="~/CalendarControl/CalendarControl.ascx" TagName="Calendar" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <title>Calendar Tester</title>
    <style type="text/css">
        .monthLink { padding: 2px 6px; }
        .monthCurrent { padding: 2px 6px; font-weight: bold; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager runat="server" />
        <div>
            <uc1:Calendar ID="calenderCtrl1" runat="server" DefaultDateType="MaxYear" MonthLinkCSS="monthLink" MonthCurrentLinkCSS="monthCurrent" CurrentDayOrMonthInfo="This month:" />
            <asp:Button ID="btnGet" runat="server" Text="Get" OnClick="btnGet_Click" />
            <asp:Label ID="lblResult" runat="server" />
        </div>
        <div>
            <uc1:Calendar ID="calendarCtrl2" runat="server" CalendarMode="Panel" StartMode="EndYearFirst" ReturnFormat="String" DateMode="ReturnLastDayOfMonth" />
            <asp:Button ID="btnGet2" runat="server" Text="Get" OnClick="btnGet2_Click" />
            <asp:Label ID="lblResult2" runat="server" />
        </div>
    </form>
</body>
</html>
