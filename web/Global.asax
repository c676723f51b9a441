<%@ Application Language="C#" Inherits="ASP.global_asax" ClassName="YX_global_asax" %>
