<%@ Page Language="C#" Inherits="adminZ_MWebLh_ztoday_chip_hotspot_data" %>
