<%@ Page Language="C#" AutoEventWireup="true" Inherits="MicroERP.CheckCode" %>
