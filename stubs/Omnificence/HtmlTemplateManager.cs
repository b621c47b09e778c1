// Stand-in for HtmlTemplateManager of Omnificence, the maker's library: fills an HTML template's {{name}} markers and renders it with wkhtmltopdf.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Omnificence
{
    public class HtmlTemplateManager
    {
        private readonly string _templatePath;
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public HtmlTemplateManager(string templatePath)
        {
            _templatePath = templatePath;
        }

        public void Add(string name, string value)
        {
            _values[name] = value;
        }

        // Markers that were not added come out empty; relative links resolve against baseUrl.
        public byte[] GetAsPDF(string baseUrl)
        {
            string html = Regex.Replace(File.ReadAllText(_templatePath), @"\{\{(\w+)\}\}",
                m => _values.TryGetValue(m.Groups[1].Value, out string value) ? value : "");
            byte[] input = Encoding.UTF8.GetBytes(html.Replace("<head>", "<head><base href=\"" + baseUrl + "\">"));
            ProcessStartInfo info = new ProcessStartInfo("wkhtmltopdf", "-q - -")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            };
            using (Process process = Process.Start(info))
            using (MemoryStream pdf = new MemoryStream())
            {
                process.StandardInput.BaseStream.Write(input, 0, input.Length);
                process.StandardInput.Close();
                process.StandardOutput.BaseStream.CopyTo(pdf);
                process.WaitForExit();
                return pdf.ToArray();
            }
        }
    }
}
