// Stand-in for Microsoft.Web.WebView2.DevToolsProtocolExtension, which no registry here serves: nothing of it is called.
namespace Microsoft.Web.WebView2.DevToolsProtocolExtension
{
}
