/*
 * Prepares and controls the external command that post-processes a generated document. The
 * constructor renders the profile's argument text as a template with the template, profile and
 * document paths as variables, then configures a hidden process with redirected output and error
 * for the caller to start. Abort stops the process if it is still running and records that it was
 * stopped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using TemplateProcessing;

namespace RepoDoc
{
    public class DocumentPostProcessor
    {
        /// <summary>
        /// Hidden so that every instance comes from the public constructor and has a Process.
        /// </summary>
        private DocumentPostProcessor()
        {
        }

        public DocumentPostProcessor(
            DocumentGeneratorProfile profile,
            TemplateProcessor processor,
            string templatepath,
            string documentpath)
        {
            string arguments = RenderString(profile.PostprocessingCommandArguments, processor, templatepath, profile.Path, documentpath);

            Process = new Process();
            Process.StartInfo.FileName = profile.PostprocessingCommand;
            Process.StartInfo.Arguments = arguments;
            // Redirecting output and error requires UseShellExecute to be false; the process is
            // only configured here, not started.
            Process.StartInfo.UseShellExecute = false;
            Process.StartInfo.CreateNoWindow = true;
            Process.StartInfo.RedirectStandardOutput = true;
            Process.StartInfo.RedirectStandardError = true;
        }

        public static string RenderString(
            string input,
            TemplateProcessor processor,
            string templatepath,
            string profilepath,
            string documentpath)
        {
            // A fresh GUID per call keeps the temp file names of separate renders apart.
            Guid guid = Guid.NewGuid();
            string tempInputPath = Path.GetTempPath() + "tmpInput-" + guid.ToString() + ".txt.liquid";
            string tempOutputPath = Path.GetTempPath() + "tmpOutput-" + guid.ToString() + ".txt";
            try
            {
                File.WriteAllText(tempInputPath, input);
                Dictionary<VariableName, object> variables = new Dictionary<VariableName, object> ();
                variables [VariableName.TemplatePath] = templatepath;
                // A profile never loaded or saved has a null Path.
                variables [VariableName.ProfilePath] = (profilepath == null) ? "<Untitled>" : profilepath;
                variables [VariableName.DocumentPath] = documentpath;
                // Default options are used, so the profile's own escape sequences do not apply to
                // this text.
                TemplateProcessingOptions options = new TemplateProcessingOptions ();
                processor.GenerateDocument(tempInputPath, tempOutputPath, options, variables);
                return File.ReadAllText(tempOutputPath);
            }
            finally
            {
                // Runs on success and on failure; File.Delete does nothing for a file that was
                // never written.
                File.Delete(tempInputPath);
                File.Delete(tempOutputPath);
            }
        }

        public Process Process { get; private set; }

        public bool Aborted { get; private set; }
        public void Abort()
        {
            // HasExited can be read only once the caller has started the process.
            if (!Process.HasExited)
            {
                // Errors from Kill, such as the process exiting after the check, are ignored, and
                // Aborted is set either way.
                try
                {
                    Process.Kill();
                }
                catch (Exception)
                {
                }
            }
            Aborted = true;
        }
    }
}
