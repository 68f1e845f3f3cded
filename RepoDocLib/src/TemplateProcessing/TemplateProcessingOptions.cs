using System.Collections.Generic;
using System.Data;
using System.Text;

namespace TemplateProcessing
{
	/// <summary>
	/// Options of a generation; a DocumentGeneratorProfile stores them.
	/// </summary>
	public class TemplateProcessingOptions
	{
		public const string CharacterColumn = "Character";
		public const string EscapeSequenceColumn = "EscapeSequence";

		/// <summary>
		/// Character -> escape sequence, applied to the strings read from the repository.
		/// </summary>
		public DataTable EscapeSequences { get; set; }

		public TemplateProcessingOptions()
		{
			EscapeSequences = new DataTable("EscapeSequences");
			EscapeSequences.Columns.Add(CharacterColumn, typeof(string));
			EscapeSequences.Columns.Add(EscapeSequenceColumn, typeof(string));
		} // TemplateProcessingOptions

		/// <summary>
		/// Replaces each character of text that has an escape sequence by it.
		/// </summary>
		internal string Escape(string text)
		{
			var sequences = new Dictionary<char, string>();
			foreach (DataRow row in EscapeSequences.Rows)
			{
				if (row[CharacterColumn] is string character && character.Length > 0)
				{
					sequences[character[0]] = row[EscapeSequenceColumn] as string ?? "";
				}
			}
			var result = new StringBuilder();
			foreach (char c in text)
			{
				result.Append(sequences.TryGetValue(c, out string sequence) ? sequence : c.ToString());
			}
			return result.ToString();
		} // Escape
	} // TemplateProcessingOptions
} // TemplateProcessing
