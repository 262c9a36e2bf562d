/*
 * Turns a sequence of command-line words into a case-insensitive map from switch name to string
 * value. Each word is split on a leading -, -- or /, and on the first = or : after the name. The
 * number of pieces decides whether the word is a bare value, a bare switch or a switch with its
 * own value. A switch still waiting for a value is carried across words in a local, and becomes
 * "true" if the next word is another switch or the input ends. The first occurrence of a name
 * wins, and later repeats are ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Garranix.Classes
{
    public class CmdParams : IEnumerable<KeyValuePair<string, string>>
    {
        /// <summary>
        /// Keys compare with OrdinalIgnoreCase, so "-Out" and "-out" fill the same entry.
        /// </summary>
        private readonly Dictionary<string, string> _parameters;

        public int Count
        {
            get { return _parameters.Count; }
        }

        /// <summary>
        /// Returns null instead of throwing when the switch was not given, which is how
        /// ParseArguments tests for an absent switch.
        /// </summary>
        public string this[string param]
        {
            get
            {
                if (_parameters.ContainsKey(param))
                { return _parameters[param]; }
                return null;
            }
        }

        /// <summary>
        /// Класс для работы с переменными командной строки
        /// </summary>
        /// <param name="args">массив аргументов</param>
        public CmdParams(IEnumerable<string> args)
        {
            // Case-Insensitive Dictionary
            _parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Split with a limit of 3 pieces: "-a=b=c" gives "", "a", "b=c", so only the first
            // separator after the name counts; "--flag" gives "", "flag"; and "value" stays one
            // piece.
            Regex splitter = new Regex(@"^-{1,2}|^/|=|:",
                                       RegexOptions.IgnoreCase | RegexOptions.Compiled);

            // Strips at most one quote character from each end, so "'x'" becomes x.
            Regex remover = new Regex(@"^['""]?(.*?)['""]?$",
                                      RegexOptions.IgnoreCase | RegexOptions.Compiled);

            // Holds the name of the switch still waiting for a value; null means no switch is
            // waiting.
            string parameter = null;
            string[] parts;

            foreach (string arg in args)
            {
                parts = splitter.Split(arg, 3);

                switch (parts.Length)
                {
                    // Found a value (for the last parameter found (space separator))
                    case 1:
                        // A bare word such as "out.txt" following "-o" becomes the value of o,
                        // unless o already has a value.
                        if (parameter != null)
                        {
                            if (!_parameters.ContainsKey(parameter))
                            {
                                parts[0] = remover.Replace(parts[0], "$1");

                                _parameters.Add(parameter, parts[0]);
                            }
                            // Cleared even when the switch was already present, so a second bare
                            // word in a row finds no switch and is dropped.
                            parameter = null;
                        }
                        // else Error: no parameter waiting for a value (skipped)
                        break;

                    // Found just a parameter
                    case 2:
                        // The last parameter is still waiting. 
                        // With no value, set it to true.
                        if (parameter != null)
                        {
                            if (!_parameters.ContainsKey(parameter)) _parameters.Add(parameter, "true");
                        }

                        // Remembered so that the next word, if it is a bare value, is attached to
                        // this switch.
                        parameter = parts[1];
                        break;

                    // Parameter with enclosed value
                    case 3:
                        // The last parameter is still waiting. 
                        // With no value, set it to true.
                        if (!string.IsNullOrEmpty(parameter))
                        {
                            if (!_parameters.ContainsKey(parameter)) _parameters.Add(parameter, "true");
                        }

                        parameter = parts[1];

                        // Remove possible enclosing characters (",')
                        if (!_parameters.ContainsKey(parameter))
                        {
                            parts[2] = remover.Replace(parts[2], "$1");
                            _parameters.Add(parameter, parts[2]);
                        }

                        // An inline value completes the switch, so a bare word that follows is not
                        // attached to it.
                        parameter = null;
                        break;
                }
            }
            // In case a parameter is still waiting
            if (!string.IsNullOrEmpty(parameter))
            {
                // A trailing switch with no value, such as a final "-v", is stored as "true".
                if (!_parameters.ContainsKey(parameter)) _parameters.Add(parameter, "true");
            }
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return _parameters.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
