/*
 * Renders a real Web Forms page in-process to check the script text that the registerscript and
 * menumanager helpers emit. CreateHost builds a throwaway application folder and starts a PageHost
 * in an ASP.NET domain. Each test renders callback.aspx with a job query, CallbackPage picks the
 * helper from it, and the test searches the HTML.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using Xunit;

namespace netofficeCL.Tests
{
	/// <summary>A page with client callbacks; ?job= names the script it registers.</summary>
	public class CallbackPage : Page, ICallbackEventHandler
	{
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			registerscript r = new registerscript();
			// A missing or unknown job value registers nothing.
			switch (Request.QueryString["job"])
			{
				case "str": r.RegCallBackStrScript(this); break;
				case "value": r.RegCallBackStrScriptforValue(this); break;
				case "plain": r.RegCallBackScript(this); break;
				case "cookies": menumanager.RegisterScriptforCookiesClear(this, "netoffice"); break;
			}
		}

		public void RaiseCallbackEvent(string eventArgument) { }

		public string GetCallbackResult() { return ""; }
	}

	/// <summary>Runs in the ASP.NET application's domain and renders its pages.</summary>
	public class PageHost : MarshalByRefObject
	{
		public string Render(string page, string query)
		{
			StringWriter html = new StringWriter();
			HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, query, html));
			return html.ToString();
		}
	}

	// the script helpers on a real page, rendered in-process
	public class ScriptTests
	{
		/// <summary>
		/// Built once when the class is first used, so every test shares one application folder and
		/// domain.
		/// </summary>
		static readonly PageHost host = CreateHost();
		const string CallServer = "function CallServer(arg, context){window.WebForm_DoCallback('__Page',arg,ReceiveServerData,context,";

		static PageHost CreateHost()
		{
			string dir = Path.Combine(Path.GetTempPath(), "netofficeCL-web-" + Guid.NewGuid().ToString("N"));
			string bin = Path.Combine(dir, "bin");
			Directory.CreateDirectory(bin);
			// The new domain loads CallbackPage from bin, so the test assembly and its references
			// are copied there.
			foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
				File.Copy(dll, Path.Combine(bin, Path.GetFileName(dll)));
			File.WriteAllText(Path.Combine(dir, "callback.aspx"), "<%@ Page Language=\"C#\" Inherits=\"netofficeCL.Tests.CallbackPage\" %>\n<html><body><form id=\"form1\" runat=\"server\"></form></body></html>");
			return (PageHost)ApplicationHost.CreateApplicationHost(typeof(PageHost), "/", dir);
		}

		[Fact]
		public void CallbackScriptsAreRendered()
		{
			string str = host.Render("callback.aspx", "job=str");
			Assert.Contains("context.innerHTML = rValue;", str);
			Assert.Contains(CallServer, str);
			string value = host.Render("callback.aspx", "job=value");
			Assert.Contains("context.value = rValue;", value);
			Assert.Contains(CallServer, value);
			string plain = host.Render("callback.aspx", "job=plain");
			Assert.Contains("CallServer(inValue, \"\");", plain);
			// Only text before the CallServer function is searched, so the plain receive script
			// must not touch context; if that function is absent, Substring gets -1 and throws.
			Assert.DoesNotContain("context.", plain.Substring(0, plain.IndexOf("function CallServer")));
			Assert.Contains(CallServer, plain);
		}

		[Fact]
		public void CookieClearingScriptIsRendered()
		{
			string html = host.Render("callback.aspx", "job=cookies");
			Assert.Contains("window.onbeforeunload = function(){", html);
			Assert.Contains("delCookie('netoffice');", html);
		}

		[Fact]
		public void CallbackNeedsAPageThatHandlesCallbacks()
		{
			// A bare Page does not implement ICallbackEventHandler, and registering a callback on
			// it is expected to throw.
			Assert.ThrowsAny<InvalidOperationException>(() => new registerscript().RegCallBackScript(new Page()));
		}
	}
}
