<%@ Page Language="C#" Inherits="adminZ_MWebLh_ztoday_chip_Download_Data" %>
