using DotLiquid;
using RepositoryAccess;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TemplateProcessing
{
	/// <summary>
	/// Processes Liquid templates (DotLiquid). Repository items keep their C# member names in templates,
	/// e.g. {{ RootPackage.Name }} or {% for p in RootPackage.Packages %}.
	/// </summary>
	public class LiquidTemplateProcessor : TemplateProcessor
	{
		/// <summary>
		/// Parses the template only; throws TemplateProcessingException with the parser's message.
		/// </summary>
		public void VerifyTemplate(string templatePath)
		{
			Parse(templatePath);
		} // VerifyTemplate

		protected override void Generate(string templatePath, string documentPath, TemplateProcessingOptions options, Dictionary<VariableName, object> variables)
		{
			Template template = Parse(templatePath);
			var hash = new Hash();
			foreach (var variable in variables)
			{
				hash[variable.Key.ToString()] = variable.Value is RepositoryItem item ? new ItemDrop(this, options, item) : variable.Value;
			}
			string document;
			try
			{
				document = template.Render(new RenderParameters(System.Globalization.CultureInfo.InvariantCulture) { LocalVariables = hash, ErrorsOutputMode = ErrorsOutputMode.Rethrow });
			}
			catch (TemplateProcessingException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new TemplateProcessingException(ex.Message, ex);
			}
			File.WriteAllText(documentPath, document);
		} // Generate

		private static Template Parse(string templatePath)
		{
			string source = File.ReadAllText(templatePath);
			try
			{
				return Template.Parse(source);
			}
			catch (Exception ex)
			{
				throw new TemplateProcessingException(ex.Message, ex);
			}
		} // Parse

		/// <summary>
		/// Shows a repository item to the template: its strings escaped, its items and lists of items wrapped in turn.
		/// The first access to a member reports the item as progress.
		/// </summary>
		private class ItemDrop : Drop
		{
			private readonly LiquidTemplateProcessor Processor;
			private readonly TemplateProcessingOptions Options;
			private readonly RepositoryItem Item;
			private bool Reached;

			internal ItemDrop(LiquidTemplateProcessor processor, TemplateProcessingOptions options, RepositoryItem item)
			{
				Processor = processor;
				Options = options;
				Item = item;
			} // ItemDrop

			public override object BeforeMethod(string method)
			{
				if (!Reached)
				{
					Reached = true;
					Processor.Progress(Item);
				}
				object value = Item.GetType().GetProperty(method)?.GetValue(Item);
				switch (value)
				{
					case string text:
						return Options.Escape(text);
					case RepositoryItem item:
						return new ItemDrop(Processor, Options, item);
					case IEnumerable items:
						return items.Cast<object>().Select(o => o is RepositoryItem i ? new ItemDrop(Processor, Options, i) : o).ToList();
					default:
						return value;
				}
			} // BeforeMethod
		} // ItemDrop
	} // LiquidTemplateProcessor
} // TemplateProcessing
