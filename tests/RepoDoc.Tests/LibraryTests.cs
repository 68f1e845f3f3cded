/*
 * Tests EARepository and LiquidTemplateProcessor directly, without the GUI. xUnit builds a new
 * instance for each test, so the constructor refills the test database and reopens the repository
 * every time. The Generate helper writes the template, renders it with the Shop package as
 * RootPackage and a TemplatePath value full of characters that need escaping, and returns the
 * document text.
 */
using RepositoryAccess;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TemplateProcessing;
using Xunit;

namespace RepoDoc.Tests
{
	public class LibraryTests
	{
		private readonly EARepository Repository;

		public LibraryTests()
		{
			TestDatabase.Fill();
			Repository = new EARepository(TestDatabase.ConnectionString);
		}

		private static string Write(string text)
		{
			string path = Path.Combine(TestDatabase.TempDirectory(), "t.liquid");
			File.WriteAllText(path, text);
			return path;
		}

		private static TemplateProcessingOptions HtmlOptions()
		{
			var options = new TemplateProcessingOptions();
			// Only & and < are escaped, so a > in the repository stays as it is: "<core>" becomes
			// "&lt;core>".
			options.EscapeSequences.Rows.Add("&", "&amp;");
			options.EscapeSequences.Rows.Add("<", "&lt;");
			return options;
		}

		private string Generate(TemplateProcessor processor, string template, TemplateProcessingOptions options)
		{
			string document = Path.Combine(TestDatabase.TempDirectory(), "out.txt");
			processor.GenerateDocument(Write(template), document, options, new Dictionary<VariableName, object>
			{
				[VariableName.RootPackage] = Repository.GetPackageByGUID(TestDatabase.ShopGUID),
				[VariableName.TemplatePath] = "a&b<c",
			});
			return File.ReadAllText(document);
		}

		[Fact]
		public void ReadsModelsPackagesAndElementsInTreeOrder()
		{
			Assert.True(Repository.IsConnected());
			Assert.Equal(new[] { "Shop", "Library" }, Repository.GetModels().Select(p => p.Name));
			var shop = Repository.GetPackageByGUID(TestDatabase.ShopGUID);
			Assert.Equal(new[] { "Requirements", "Design" }, shop.Packages.Select(p => p.Name));
			Assert.Empty(shop.Elements);
			var orders = shop.Packages[1].Packages.Single();
			// Payment comes before Order, so tpos decides the order before the name does.
			Assert.Equal(new[] { "Class Payment", "Class Order" }, orders.Elements.Select(e => e.ToString()));
			// A NULL note is read as "".
			Assert.Equal("", orders.Elements[0].Notes);
			Assert.Null(Repository.GetPackageByGUID("{none}"));
		}

		[Fact]
		public void UnreachableDatabaseIsNotConnected()
		{
			Assert.False(new EARepository(TestDatabase.Unreachable).IsConnected());
		}

		[Fact]
		public void GenerationEscapesRepositoryStringsOnlyAndReportsEachItem()
		{
			var processor = new LiquidTemplateProcessor();
			var reached = new List<string>();
			processor.OnProgress += (s, e) => reached.Add(e.Message.ToString());
			string document = Generate(processor, "<{{ RootPackage.Name }}>{% for p in RootPackage.Packages %}[{{ p.Notes }}]{% for e in p.Elements %}{{ e.Name }};{% endfor %}{% endfor %}{{ TemplatePath }}", HtmlOptions());
			// Only strings read through repository items are escaped; the template's own "<" and
			// ">" and the TemplatePath value are left as they are.
			Assert.Equal("<Shop>[What the shop must do.]Browse catalogue;[Classes &amp; components &lt;core>.]Customer;a&b<c", document);
			// Each item is reported once, at its first member access. Design's subpackage is never
			// touched, so it is not reported.
			Assert.Equal(new[] { "Package Shop", "Package Requirements", "Requirement Browse catalogue", "Package Design", "Class Customer" }, reached);
			Assert.Equal(TemplateProcessorState.ready, processor.State);
		}

		[Fact]
		public void BrokenTemplatesAreRejected()
		{
			var processor = new LiquidTemplateProcessor();
			Assert.Throws<TemplateProcessingException>(() => processor.VerifyTemplate(Write("{% for p in x %}no end")));
			processor.VerifyTemplate(Write("{{ RootPackage.Name }}"));
			// Division by zero fails during rendering and is wrapped in
			// TemplateProcessingException; GenerateDocument's finally block still returns State to
			// ready.
			Assert.Throws<TemplateProcessingException>(() => Generate(processor, "{{ 1 | divided_by: 0 }}", new TemplateProcessingOptions()));
			Assert.Equal(TemplateProcessorState.ready, processor.State);
		}

		[Fact]
		public void AbortStopsARunningGenerationOnly()
		{
			var processor = new LiquidTemplateProcessor();
			// State is ready here, so the request is ignored and the next generation runs to
			// completion.
			processor.RequestAbort();
			Assert.Equal("Shop", Generate(processor, "{{ RootPackage.Name }}", new TemplateProcessingOptions()));
			// The handler requests an abort during the first progress report; Progress checks the
			// flag right after its handlers and throws.
			processor.OnProgress += (s, e) => processor.RequestAbort();
			var ex = Assert.Throws<TemplateProcessingException>(() => Generate(processor, "{% for p in RootPackage.Packages %}{{ p.Name }}{% endfor %}", new TemplateProcessingOptions()));
			Assert.Contains("aborted", ex.Message);
			Assert.Equal(TemplateProcessorState.ready, processor.State);
		}
	}
}
