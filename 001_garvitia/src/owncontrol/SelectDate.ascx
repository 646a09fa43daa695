<%@ Control Language="C#" Inherits="_garvitia.owncontrol.SelectDate" %>
<p>
    <asp:RadioButton ID="RadioButtonToday" runat="server" GroupName="SelectDay" Text="今天" Checked="true" AutoPostBack="true" OnCheckedChanged="RadioButton1_CheckedChanged" />
    <asp:RadioButton ID="RadioButtonYesterday" runat="server" GroupName="SelectDay" Text="昨天" AutoPostBack="true" OnCheckedChanged="RadioButtonYesterday_CheckedChanged" />
    <asp:RadioButton ID="RadioButtonbeforeyesterday" runat="server" GroupName="SelectDay" Text="前天" AutoPostBack="true" OnCheckedChanged="RadioButtonbeforeyesterday_CheckedChanged" />
    <asp:Button ID="ButtonDay" runat="server" Text="选择日期" CausesValidation="false" OnClick="Button1_Click" />
    统计日期：<asp:Label ID="LabDate" runat="server" />
</p>
<asp:Calendar ID="CalendarDay" runat="server" Visible="false" OnSelectionChanged="CalendarDay_SelectionChanged" />
