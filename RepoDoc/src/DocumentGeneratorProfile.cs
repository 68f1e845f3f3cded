/*
 * Holds the settings of one document generator profile and loads and saves them as XML. The
 * settings are the template processing options with their escape-sequence table, plus a
 * post-processing command, its arguments and its output file. A setter that changes a value, or
 * any edit to the escape-sequence table, sets a dirty flag, and those setters also raise
 * PropertyChanged. Loading or saving clears the flag and records the file path. The table's events
 * are wired to this profile, so replacing the options object moves those subscriptions to the new
 * table.
 */
using TemplateProcessing;

using System.ComponentModel;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace RepoDoc
{
    /// <summary>
    /// Only public read/write members go into the XML, so Path and Dirty, which have no setters,
    /// are not stored in the file.
    /// </summary>
    [System.Serializable]
    public class DocumentGeneratorProfile
    {
        public DocumentGeneratorProfile()
        {
            // Edits to the escape-sequence table, and rows added to it or deleted from it, mark the
            // profile as changed, just as the property setters do.
            _ProcessingOptions.EscapeSequences.ColumnChanged +=
                new DataColumnChangeEventHandler(EscapeSequences_Changed);
            // One handler serves both delegate types, since its object parameters accept either
            // event's sender and arguments.
            _ProcessingOptions.EscapeSequences.RowChanged +=
                new DataRowChangeEventHandler(EscapeSequences_Changed);
            _ProcessingOptions.EscapeSequences.RowDeleted +=
                new DataRowChangeEventHandler(EscapeSequences_Changed);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling setter's name, so a change made in
        /// PostprocessingCommand reports "PostprocessingCommand"; with no subscribers nothing is
        /// raised.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Set by any setter that changes a value and by escape-sequence edits; cleared only by
        /// LoadFromFile and SaveToFile.
        /// </summary>
        private bool _Dirty = false;
        public bool Dirty
        {
            get { return _Dirty; }
        }

        /// <summary>
        /// Stays null until the profile is loaded from or saved to a file;
        /// DocumentPostProcessor.RenderString shows a null path as "&lt;Untitled&gt;".
        /// </summary>
        private string _Path = null;
        public string Path
        {
            get { return _Path; }
        }

        /// <summary>
        /// Takes object for the event arguments so it can be registered for both column and row
        /// events of the table.
        /// </summary>
        private void EscapeSequences_Changed(object sender, object e)
        {
            _Dirty = true;
        }

        private TemplateProcessing.TemplateProcessingOptions _ProcessingOptions = new TemplateProcessing.TemplateProcessingOptions();
        public TemplateProcessing.TemplateProcessingOptions ProcessingOptions
        {
            get { return _ProcessingOptions; }
            set
            {
                // Die Eigenschaft ProcessingOptions kann nicht auf null gesetzt werden.
                if (value == null)
                {
                    throw new System.ArgumentNullException( "_ProcessingOptions");
                }
                // Assigning the current options again leaves the handlers and the flag alone, so
                // no handler is subscribed twice.
                if (value != _ProcessingOptions)
                {
                    // Removing with a fresh delegate works because delegates compare equal by
                    // target and method; without this, edits to the old table would still mark
                    // this profile dirty.
                    _ProcessingOptions.EscapeSequences.ColumnChanged -=
                        new DataColumnChangeEventHandler(EscapeSequences_Changed);
                    _ProcessingOptions.EscapeSequences.RowChanged -=
                        new DataRowChangeEventHandler(EscapeSequences_Changed);
                    _ProcessingOptions.EscapeSequences.RowDeleted -=
                        new DataRowChangeEventHandler(EscapeSequences_Changed);
                    _ProcessingOptions = value;
                    _ProcessingOptions.EscapeSequences.ColumnChanged +=
                        new DataColumnChangeEventHandler(EscapeSequences_Changed);
                    _ProcessingOptions.EscapeSequences.RowChanged +=
                        new DataRowChangeEventHandler(EscapeSequences_Changed);
                    _ProcessingOptions.EscapeSequences.RowDeleted +=
                        new DataRowChangeEventHandler(EscapeSequences_Changed);
                    _Dirty = true;
                    NotifyPropertyChanged();
                }
            }
        }

        private string _PostprocessingCommand = "";
        public string PostprocessingCommand
        {
            get { return _PostprocessingCommand; }
            set
            {
                // Die Eigenschaft PostprocessingCommand kann nicht auf null gesetzt werden.
                if (value == null)
                {
                    throw new System.ArgumentNullException( "_PostProcessingCommand");
                }
                // Strings compare by value, so assigning the same text leaves Dirty unchanged and
                // raises no event.
                if (value != _PostprocessingCommand)
                {
                    _PostprocessingCommand = value;
                    _Dirty = true;
                    NotifyPropertyChanged();
                }
            }
        }

        private string _PostprocessingCommandArguments = "";
        public string PostprocessingCommandArguments
        {
            get { return _PostprocessingCommandArguments; }
            set
            {
                // Die Eigenschaft PostprocessingCommandArguments kann nicht auf null gesetzt werden.
                if (value == null)
                {
                    throw new System.ArgumentNullException( "_PostprocessingCommandArguments");
                }
                if (value != _PostprocessingCommandArguments)
                {
                    _PostprocessingCommandArguments = value;
                    _Dirty = true;
                    NotifyPropertyChanged();
                }
            }
        }

        private string _PostprocessingCommandOutputFile = "";
        public string PostprocessingCommandOutputFile
        {
            get { return _PostprocessingCommandOutputFile; }
            set
            {
                // Die Eigenschaft PostprocessingCommandOutputFile kann nicht auf null gesetzt werden.
                if (value == null)
                {
                    throw new System.ArgumentNullException( "_PostprocessingCommandOutputFile");
                }
                if (value != _PostprocessingCommandOutputFile)
                {
                    _PostprocessingCommandOutputFile = value;
                    _Dirty = true;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// FileMode.Open requires an existing file; a missing file makes FileStream throw before
        /// anything is deserialized.
        /// </summary>
        public static DocumentGeneratorProfile LoadFromFile(string path)
        {
            // The path parameter cannot be null.
            if (path == null)
            {
                throw new System.ArgumentNullException( "path");
            }
            DocumentGeneratorProfile result;
            XmlSerializer deserializer = new XmlSerializer(typeof(DocumentGeneratorProfile));
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                result = deserializer.Deserialize(stream) as DocumentGeneratorProfile;
                // The serializer fills the object through its public setters, which set Dirty, so
                // the flag is cleared after deserializing; the path is not in the XML and comes
                // from the argument.
                result._Path = path;
                result._Dirty = false;
            }
            return result;
        }

        public static void SaveToFile(DocumentGeneratorProfile profile, string path)
        {
            // The profile parameter cannot be null.
            if (profile == null)
            {
                throw new System.ArgumentNullException( "profile");
            }
            // The path parameter cannot be null.
            if (path == null)
            {
                throw new System.ArgumentNullException( "path");
            }
            XmlSerializer serializer = new XmlSerializer(typeof(DocumentGeneratorProfile));
            // FileMode.Create replaces any existing file at the path; if serialization throws, the
            // path and flag below are not updated, so the profile keeps its earlier state.
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                serializer.Serialize(stream, profile);
            }
            // The profile now stands for the file it was written to, unchanged since.
            profile._Path = path;
            profile._Dirty = false;
        }
    }
}
