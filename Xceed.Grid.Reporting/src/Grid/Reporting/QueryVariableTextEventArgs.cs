/*
 * Carries the page number, total page count, variable name, format and format provider for a
 * variable whose text is being produced, together with that text.
 */
using System;

namespace Xceed.Grid.Reporting
{
   public class QueryVariableTextEventArgs : EventArgs
   {
      public QueryVariableTextEventArgs(
         IFormatProvider formatProvider,
         string format,
         int pageNumber,
         int totalPageNumber,
         string variableName,
         string variableText )
      {
         m_formatProvider = formatProvider;
         m_format = format;
         m_pageNumber = pageNumber;
         m_totalPageNumber = totalPageNumber;
         m_variableName = variableName;
         m_variableText = variableText;
      }

      public IFormatProvider FormatProvider
      {
         get
         {
            return m_formatProvider;
         }
      }

      public string Format
      {
         get
         {
            return m_format;
         }
      }

      public int PageNumber
      {
         get
         {
            return m_pageNumber;
         }
      }

      public int TotalPageNumber
      {
         get
         {
            return m_totalPageNumber;
         }
      }

      public string VariableName
      {
         get
         {
            return m_variableName;
         }
      }

      /// <summary>
      /// The only settable property, so the text can be replaced after construction while every
      /// other value stays as the constructor received it.
      /// </summary>
      public string VariableText
      {
         get
         {
            return m_variableText;
         }

         set
         {
            m_variableText = value;
         }
      }

      private IFormatProvider m_formatProvider;
      private string m_format;
      private int m_pageNumber;
      private int m_totalPageNumber;
      private string m_variableName;
      private string m_variableText;
   }
}
