<%@ Page Language="C#" Inherits="HtmlTemplateTest" %>
