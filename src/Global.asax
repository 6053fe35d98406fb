<%@ Application Language="C#" Inherits="Dalrazo.Api.WebApiApplication" %>
