<%@ Control Language="C#" Inherits="_garvitia.owncontrol.SelectDate" %>
<asp:RadioButton ID="RadioButtonToday" runat="server" GroupName="SelectDate" Text="今天" AutoPostBack="true" OnCheckedChanged="RadioButton1_CheckedChanged" Checked="true" />
<asp:RadioButton ID="RadioButtonYesterday" runat="server" GroupName="SelectDate" Text="昨天" AutoPostBack="true" OnCheckedChanged="RadioButtonYesterday_CheckedChanged" />
<asp:RadioButton ID="RadioButtonbeforeyesterday" runat="server" GroupName="SelectDate" Text="前天" AutoPostBack="true" OnCheckedChanged="RadioButtonbeforeyesterday_CheckedChanged" />
<asp:Button ID="ButtonDay" runat="server" Text="选择日期" OnClick="Button1_Click" CausesValidation="false" />
<asp:Label ID="LabDate" runat="server" />
<asp:Calendar ID="CalendarDay" runat="server" Visible="false" OnSelectionChanged="CalendarDay_SelectionChanged" />
