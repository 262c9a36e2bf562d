/*
 * Names the XML Schema type (xs:...) of a .NET type, for the type attributes of written XML
 * (the label spool files of BlPrintJob). Types without a matching xs type are xs:string.
 */
using System;

namespace LORROLIO.Support.Tools.Xml
{
	public class XmlConversionHelper
	{
		private XmlConversionHelper()
		{
		}

		public static string ToXmlXSType(Type type)
		{
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Boolean: return "xs:boolean";
				case TypeCode.Byte: return "xs:unsignedByte";
				case TypeCode.SByte: return "xs:byte";
				case TypeCode.Int16: return "xs:short";
				case TypeCode.UInt16: return "xs:unsignedShort";
				case TypeCode.Int32: return "xs:int";
				case TypeCode.UInt32: return "xs:unsignedInt";
				case TypeCode.Int64: return "xs:long";
				case TypeCode.UInt64: return "xs:unsignedLong";
				case TypeCode.Single: return "xs:float";
				case TypeCode.Double: return "xs:double";
				case TypeCode.Decimal: return "xs:decimal";
				case TypeCode.DateTime: return "xs:dateTime";
				default:
					if (type == typeof(byte[])) return "xs:base64Binary";
					if (type == typeof(TimeSpan)) return "xs:duration";
					return "xs:string";
			}
		}
	}
}
