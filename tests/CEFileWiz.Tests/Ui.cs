using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CEFileWiz.Tests
{
    /// <summary>
    /// Registers Platform Builder versions with the stand-in under a temp folder, shows Form1 so
    /// Form1_Load runs, calls its handlers as its buttons and menus do, and answers the modal
    /// dialogs they open, in order, from a timer that ticks inside each dialog's message loop.
    /// A dialog left without an answer is closed with Cancel. Shown holds the message (or title)
    /// of every dialog the last call opened.
    /// </summary>
    public class Ui : IDisposable
    {
        const string strPBKey = "Software\\Microsoft\\Platform Builder";
        public readonly string Root = Path.Combine(Path.GetTempPath(), "cefw-" + Guid.NewGuid().ToString("N"));
        public readonly List<string> Shown = new List<string>();
        public readonly Form1 Form = new Form1();

        public Ui(params string[] versions)
        {
            Registry.CurrentUser.DeleteSubKeyTree(strPBKey, false);
            Directory.CreateDirectory(Root);
            if(versions.Length > 0)
                PlatformBuilder.Program.Main(new string[] { Root }.Concat(versions).ToArray());
            Run(() => { Form.Show(); Application.DoEvents(); });
        }

        public string ThirdParty { get { return Path.Combine(Root, "WINCE600", "3rdParty"); } }

        public T Get<T>(string strField)
        {
            return (T)typeof(Form1).GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public ListView List { get { return Get<ListView>("listView1"); } }

        public void Click(string strHandler, params Action<Form>[] answers)
        {
            MethodInfo mi = typeof(Form1).GetMethod(strHandler, BindingFlags.NonPublic | BindingFlags.Instance);
            Run(() => mi.Invoke(Form, new object[] { Form, EventArgs.Empty }), answers);
        }

        /// <summary>Names the component and presses Build.</summary>
        public void Build(string strName, params Action<Form>[] answers)
        {
            Get<TextBox>("ComponentName").Text = strName;
            Click("Generate_Component_Click", answers);
        }

        public void Run(Action call, params Action<Form>[] answers)
        {
            Shown.Clear();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            Form answered = null;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if(top == null || top == answered)
                    return;
                answered = top;
                FieldInfo fi = top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Shown.Add(fi != null ? (string)fi.GetValue(top) : top.Text);
                Action<Form> answer = queue.Count > 0 ? queue.Dequeue() : f => f.DialogResult = DialogResult.Cancel;
                // Answered after the tick returns, so the timer ticks again in a dialog the answer opens.
                top.BeginInvoke(answer, top);
            };
            timer.Start();
            try
            {
                call();
            }
            finally
            {
                timer.Dispose();
            }
            Assert.Empty(queue);
        }

        public static IEnumerable<Control> Controls(Control parent)
        {
            foreach(Control c in parent.Controls)
            {
                yield return c;
                foreach(Control child in Controls(c))
                    yield return child;
            }
        }

        public static T Find<T>(Form f) where T : Control
        {
            return Controls(f).OfType<T>().First(c => c.GetType() == typeof(T));
        }

        public static void Press(Form f, string strButton)
        {
            Controls(f).OfType<Button>().First(b => b.Text == strButton).PerformClick();
        }

        public static Action<Form> Press(string strButton)
        {
            return f => Press(f, strButton);
        }

        /// <summary>Types the text boxes' texts in order, then presses the button.</summary>
        public static Action<Form> Type(string strButton, params string[] texts)
        {
            return f =>
            {
                TextBox[] boxes = Controls(f).OfType<TextBox>().OrderBy(t => t.TabIndex).ToArray();
                for(int x = 0; x < texts.Length; x++)
                    boxes[x].Text = texts[x];
                Press(f, strButton);
            };
        }

        /// <summary>Types a path (several as "a" "b") into a file dialog's File name box and opens it.</summary>
        public static Action<Form> Open(params string[] paths)
        {
            return f =>
            {
                Controls(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text =
                    paths.Length == 1 ? paths[0] : string.Join(" ", paths.Select(p => "\"" + p + "\""));
                Press(f, "Open");
            };
        }

        /// <summary>Writes a file in Root and returns its path as Mono's dialogs give it, with '/'.</summary>
        public string File(string strName, string strText)
        {
            System.IO.File.WriteAllText(Path.Combine(Root, strName), strText);
            return Path.Combine(Root, strName);
        }

        /// <summary>A picked path as the program stores it: each '/' after the first is a backslash.</summary>
        public static string Stored(string strPath)
        {
            return "/" + strPath.Substring(1).Replace('/', '\\');
        }

        /// <summary>A native image: 400 bytes that are no .NET assembly.</summary>
        public string Native(string strName)
        {
            return File(strName, new string('N', 400));
        }

        /// <summary>
        /// A strong-named library built now, its runtime string patched to strRuntime
        /// ("v2.0.50727" or "v1.1.4322"). Each name must be new to the test run.
        /// </summary>
        public string Managed(string strName, string strRuntime)
        {
            string strKey = Path.Combine(Root, "key.snk");
            System.IO.File.WriteAllBytes(strKey, new RSACryptoServiceProvider(1024).ExportCspBlob(true));
            CompilerParameters cp = new CompilerParameters();
            cp.OutputAssembly = Path.Combine(Root, strName);
            cp.CompilerOptions = "/target:library /keyfile:" + strKey;
            CompilerResults cr = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(cp,
                "[assembly: System.Reflection.AssemblyVersion(\"1.2.3.4\")] public class C {}");
            Assert.Empty(cr.Errors);
            byte[] image = System.IO.File.ReadAllBytes(cp.OutputAssembly);
            string strImage = new string(image.Select(b => (char)b).ToArray());
            int nIndex = strImage.IndexOf("v4.0.30319");
            byte[] runtime = System.Text.Encoding.ASCII.GetBytes(strRuntime.PadRight(10, '\0'));
            Array.Copy(runtime, 0, image, nIndex, runtime.Length);
            System.IO.File.WriteAllBytes(cp.OutputAssembly, image);
            return cp.OutputAssembly;
        }

        /// <summary>The library's public key token as lowercase hex.</summary>
        public static string Token(string strPath)
        {
            return BitConverter.ToString(AssemblyName.GetAssemblyName(strPath).GetPublicKeyToken()).Replace("-", "").ToLower();
        }

        public void Dispose()
        {
            Form.Dispose();
            Registry.CurrentUser.DeleteSubKeyTree(strPBKey, false);
            Directory.Delete(Root, true);
        }
    }
}
