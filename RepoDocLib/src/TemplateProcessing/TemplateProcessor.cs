using System;
using System.Collections.Generic;

namespace TemplateProcessing
{
	public enum TemplateProcessorState
	{
		ready,
		running
	} // TemplateProcessorState

	/// <summary>
	/// Names of the variables a template can read besides the repository.
	/// </summary>
	public enum VariableName
	{
		TemplatePath,
		ProfilePath,
		DocumentPath,
		RootPackage
	} // VariableName

	public class TemplateProcessorEventArgs : EventArgs
	{
		/// <summary>
		/// A RepositoryItem the template has reached, or a text.
		/// </summary>
		public object Message { get; private set; }

		public TemplateProcessorEventArgs(object message)
		{
			Message = message;
		} // TemplateProcessorEventArgs
	} // TemplateProcessorEventArgs

	public class TemplateProcessingException : Exception
	{
		public TemplateProcessingException(string message, Exception innerException = null) : base(message, innerException)
		{
		} // TemplateProcessingException
	} // TemplateProcessingException

	/// <summary>
	/// Writes a document from a template and the repository.
	/// </summary>
	public abstract class TemplateProcessor
	{
		public event EventHandler<TemplateProcessorEventArgs> OnProgress;

		public TemplateProcessorState State { get; private set; } = TemplateProcessorState.ready;

		private volatile bool AbortRequested;

		/// <summary>
		/// Asks a running generation to stop; it then throws a TemplateProcessingException. Does nothing when none runs.
		/// </summary>
		public void RequestAbort()
		{
			if (State == TemplateProcessorState.running)
			{
				AbortRequested = true;
			}
		} // RequestAbort

		public void GenerateDocument(string templatePath, string documentPath, TemplateProcessingOptions options, Dictionary<VariableName, object> variables)
		{
			AbortRequested = false;
			State = TemplateProcessorState.running;
			try
			{
				Generate(templatePath, documentPath, options, variables);
			}
			finally
			{
				State = TemplateProcessorState.ready;
			}
		} // GenerateDocument

		protected abstract void Generate(string templatePath, string documentPath, TemplateProcessingOptions options, Dictionary<VariableName, object> variables);

		/// <summary>
		/// Reports progress, then stops the generation if an abort was requested meanwhile (e.g. by a handler).
		/// </summary>
		protected void Progress(object message)
		{
			OnProgress?.Invoke(this, new TemplateProcessorEventArgs(message));
			if (AbortRequested)
			{
				throw new TemplateProcessingException("Document generation aborted.");
			}
		} // Progress
	} // TemplateProcessor
} // TemplateProcessing
