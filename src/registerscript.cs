/*
 * Registers client JavaScript that lets an ASP.NET page make script callbacks to its own server
 * code. Each method adds two script blocks to the given page. The first holds a BeginCallServer
 * entry point and a ReceiveServerData handler. The second holds a CallServer function whose body
 * is the reference returned by GetCallbackEventReference, which sends arg to the server and passes
 * the reply and context to ReceiveServerData. The three methods differ only in how
 * ReceiveServerData uses the reply. They register under the same two keys on the page's type, so
 * on a given page only the first one called takes effect.
 */
using System;
using System.Data.SqlClient;
using Datacces;
using netofficeCL;
using System.Net.Mail;


namespace netofficeCL
{
	/// <summary>
	/// registerscript 的摘要说明。
	/// </summary>
    public class registerscript : System.ComponentModel.Component
    {

        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public registerscript()
        {
            InitializeComponent();
        }
        public registerscript(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }


        /// <summary>
        /// context receives the reply through innerHTML, so despite the name outCtrlID it must be
        /// an element object, not an id string. For example, BeginCallServer('42', el) calls
        /// CallServer('42', el), and the string the server returns becomes el.innerHTML.
        /// </summary>
        public void RegCallBackStrScript(System.Web.UI.Page page)
        {

            string strscript;
            strscript = "function BeginCallServer(inValue,outCtrlID){\r\n" +
                        "                                  CallServer(inValue, outCtrlID);\r\n" +
                        "                            }\r\n" +
                        "                            function ReceiveServerData(rValue,context){\r\n" +
                        "                                context.innerHTML = rValue;\r\n" +
                        "                            }";
            // RegisterClientScriptBlock ignores a later block with the same type and key, so
            // calling this method again on the same page adds nothing.
            page.ClientScript.RegisterClientScriptBlock(page.GetType(), "strscript", strscript, true);            

            // The callback targets the page itself, so the page must implement
            // ICallbackEventHandler to answer it.
            String strref = page.ClientScript.GetCallbackEventReference(page, "arg", "ReceiveServerData", "context");

            String callserver = "function CallServer(arg, context)" +
                    "{" + strref + "} ;";
            page.ClientScript.RegisterClientScriptBlock(page.GetType(), "CallServer", callserver, true);
        }

        /// <summary>
        /// Same flow as RegCallBackStrScript, but the reply goes into context.value, which suits
        /// input elements.
        /// </summary>
        public void RegCallBackStrScriptforValue(System.Web.UI.Page page)
        {

            string strscript;
            strscript = "function BeginCallServer(inValue,outCtrlID){\r\n" +
                        "                                  CallServer(inValue, outCtrlID);\r\n" +
                        "                            }\r\n" +
                        "                            function ReceiveServerData(rValue,context){\r\n" +
                        "                                context.value = rValue;\r\n" +
                        "                            }";
            page.ClientScript.RegisterClientScriptBlock(page.GetType(), "strscript", strscript, true);

            String strref = page.ClientScript.GetCallbackEventReference(page, "arg", "ReceiveServerData", "context");

            String callserver = "function CallServer(arg, context)" +
                    "{" + strref + "} ;";
            page.ClientScript.RegisterClientScriptBlock(page.GetType(), "CallServer", callserver, true);
        }

        /// <summary>
        /// Sends an empty string as context and leaves ReceiveServerData empty, so the server's
        /// reply is discarded and only the server-side effect of the call remains.
        /// </summary>
        public void RegCallBackScript(System.Web.UI.Page page)
        {

            string strscript;
            strscript = "function BeginCallServer(inValue){\r\n" +
                        "                                  CallServer(inValue, \"\");\r\n" +
                        "                            }\r\n" +
                        "                            function ReceiveServerData(rValue){\r\n" +
                        "                            }";
            page.ClientScript.RegisterClientScriptBlock(page.GetType(), "strscript", strscript, true);

            String strref = page.ClientScript.GetCallbackEventReference(page, "arg", "ReceiveServerData", "context");

            String callserver = "function CallServer(arg, context)" +
                    "{" + strref + "} ;";
            page.ClientScript.RegisterClientScriptBlock(page.GetType(), "CallServer", callserver, true);
        }


        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The components container is released only on an explicit Dispose; Component's own
            // cleanup runs in both cases.
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼
        /// <summary> 
        /// 設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
