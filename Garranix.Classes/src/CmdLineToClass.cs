/*
 * Fills an options object from command-line words and prints help for it, driven by the Argument
 * attribute on its public properties. ParseArguments first parses the words with CmdParams. It
 * then looks up each alias of every attributed property and converts the string it finds to
 * string, bool, int, double or float before assigning it by reflection. ShowHelp prints the
 * object's own header from ICmdLineClass.GetHelpDescription, followed by one aligned line per
 * attributed property with its aliases and HelpText. Both rely on the same attribute, so a
 * property without it is neither filled nor listed.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace Garranix.Classes
{
    public class HelpDescription : Attribute
    {

    }

    /// <summary>
    /// Атрибут для помечивания параметров командной строки
    /// </summary>
    public class Argument : Attribute
    {
        /// <summary>
        /// Конструктор атрибута
        /// </summary>
        /// <param name="arguments">Набор параметров привязанных к атрибуту</param>
        public Argument(params string[] arguments)
        {
            // Aliases are given without a prefix, and CmdParams matches them case-insensitively.
            Arguments = arguments;
        }

        /// <summary>
        /// Описание параметра
        /// </summary>
        public string HelpText { get; set; }

        /// <summary>
        /// набор параметров
        /// </summary>
        public string[] Arguments { get; set; }

        /// <summary>
        /// Значение параметра, используется при выводе описания и может использоваться
        /// при разработке своих классов.
        /// </summary>
        public string Value { get; set; }

        private string _defaultValue;

        /// <summary>
        /// Значение параметра по умолчанию, используется при выводе описания и может использоваться
        /// при разработке своих классов.
        /// </summary>
        public string DefaultValue 
        {
            get { return _defaultValue; }
            // Setting DefaultValue also overwrites Value, so Value starts out equal to the default
            // unless it is assigned afterwards.
            set { Value = value; _defaultValue = value; }
        }
    }

    /// <summary>
    /// Вспомогательный класс, реализует параметры и функционал для работы с ними
    /// </summary>
    public static class CmdLineToClass
    {
        /// <summary>
        /// View the value's of the options class
        /// </summary>
        public static T ParseArguments<T>(IEnumerable<string> args, T options) where T : ICmdLineClass
        {
            CmdParams cmdParams = new CmdParams(args);

            // The runtime type is used, so properties declared on a derived options class are
            // found even when T is a base type.
            Type optionWhAttributesType = options.GetType();
            PropertyInfo[] optionWhAttributesProperties = optionWhAttributesType.GetProperties();

            foreach (PropertyInfo optionWhAttributesProperty in optionWhAttributesProperties)
            {
                Argument optionAttribute = (Argument)Attribute.GetCustomAttribute(optionWhAttributesProperty, typeof(Argument));
                if (optionAttribute != null)
                {
                    var cmdArguments = optionAttribute.Arguments;

                    // Every alias that is present is applied, in the order of the attribute's
                    // list, so when two aliases are both given the later one in the list wins.
                    foreach (var argument in cmdArguments.Where(arg => cmdParams[arg] != null))
                    {
                        if (optionWhAttributesProperty.PropertyType == typeof(string))
                        {
                            optionWhAttributesProperty.SetValue(options, cmdParams[argument], null);
                        }

                        if (optionWhAttributesProperty.PropertyType == typeof(bool))
                        {
                            // A bare switch holds "true", so bool.Parse yields true; a value such
                            // as "yes" makes bool.Parse throw FormatException.
                            optionWhAttributesProperty.SetValue(options, bool.Parse(cmdParams[argument]), null);
                        }

                        if (optionWhAttributesProperty.PropertyType == typeof(int))
                        {
                            // The numeric Parse calls use the current culture and throw on bad or
                            // out-of-range text, leaving any properties already set in place.
                            optionWhAttributesProperty.SetValue(options, int.Parse(cmdParams[argument]), null);
                        }

                        if (optionWhAttributesProperty.PropertyType == typeof(double))
                        {
                            optionWhAttributesProperty.SetValue(options, double.Parse(cmdParams[argument]), null);
                        }

                        // Properties of other types are skipped without any error.
                        if (optionWhAttributesProperty.PropertyType == typeof(float))
                        {
                            optionWhAttributesProperty.SetValue(options, float.Parse(cmdParams[argument]), null);
                        }
                    }
                }
            }

            // Returns the same instance it was given, now filled in.
            return options;
        }

        /// <summary>
        /// Show help methods
        /// </summary>
        public static void ShowHelp(IEnumerable<string> args, ICmdLineClass options)
        {
            // Keyed by the joined alias list, so two properties with identical aliases make Add
            // throw ArgumentException.
            Dictionary<string, string> description = new Dictionary<string, string>();

            Console.WriteLine(options.GetHelpDescription());



            Type optionWhAttributesType = options.GetType();
            PropertyInfo[] optionWhAttributesProperties = optionWhAttributesType.GetProperties();

            foreach (PropertyInfo optionWhAttributesProperty in optionWhAttributesProperties)
            {
                Argument optionAttribute = (Argument)Attribute.GetCustomAttribute(optionWhAttributesProperty, typeof(Argument));
                if (optionAttribute != null)
                {
                    // Aliases {"o","out"} become the key "-o,-out".
                    description.Add("-" + string.Join(",-", optionAttribute.Arguments), optionAttribute.HelpText);
                }
            }

            // The column width is the longest key plus 5: if "-o,-out" (7 chars) is the longest
            // key, every description starts at column 12. Max throws InvalidOperationException
            // when no property carries Argument.
            var padding = description.Max(p=> p.Key.Length) + 5;
            foreach (var p in description)
                Console.WriteLine("{0}{1}", p.Key.PadRight(padding, ' '), p.Value);
        }
    }



    /// <summary>
    /// Implemented by options classes to supply the text that ShowHelp prints before the switch
    /// list.
    /// </summary>
    public interface ICmdLineClass
    {
        string GetHelpDescription();
    }

}
