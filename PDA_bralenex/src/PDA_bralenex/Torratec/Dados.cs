/*
 * Shared constants plus a loader that reads semicolon-separated text into a DataTable. The first
 * line is used only to count columns, and those columns are named Column0, Column1 and so on. Each
 * later line becomes a row, and an optional progress bar is updated as rows are added. Column8 is
 * typed decimal and all other columns are strings.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace PDA_bralenex.Torratec
{
    public class Dados
    {
        #region cores

        public static Color COR_BASE = Color.FromArgb(130, 0, 83);
        #endregion cores

        #region nomes_campos_base

        public const string GF = "GRUPO FARMACOTERAPÊUTICO";
        public const string SGF = "SUBGRUPO FARMACOTERAPÊUTICO";
        public const string DCI = "DCI/GENÉRICO";
        public const string FF = "FORMA FARMACÊUTICA";
        public const string D = "DOSAGEM";
        public const string PRECO = "PREÇO EMBAL#(€)";
        public const string TAXAC = "TAXA COMP#";
        public const string EMB = "DIMENSÃO EMBAL/NºUNID/VOLUME";
        public const string TITULAR = "TITULAR DE AIM";
        #endregion nomes_campos_base

        #region Constantes_Pesquisa
        public static string PESQUISA_TODOS = "TODOS";
        #endregion Constantes_Pesquisa

        #region exportacao_csv

        /// <summary>
        /// Stays null until a first line is read, so an empty stream leaves it null.
        /// </summary>
        public DataTable m_dtCSV = null;
        private int m_iColumnCount = 0;

        public static string StartupPath()
        {
            // Returns the folder part of the executing assembly's CodeBase.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
        }

        public void PopulateDataTableFromUploadedFile(Stream strm, ProgressBar pb)
        {
            // Encoding.Default uses the system code page, so accented text depends on the device's
            // settings.
            StreamReader sr = new StreamReader(strm, Encoding.Default);
            string strLine = string.Empty;
            int iRowCount = 0;
            while ((strLine = sr.ReadLine()) != null)
            {
                // The post-increment makes the header row 0. The header's values never become
                // column names.
                if (iRowCount++ == 0)
                    m_dtCSV = CreateDataTableForCSVData(strLine);
                else
                {
                    AddDataRowToTable(strLine, m_dtCSV);
                    if (pb != null)
                        pb.Value = (int)(iRowCount / 5000.0d * 100d);
                }
            }
        }

        private DataTable CreateDataTableForCSVData(string strLine)
        {
            DataTable dtCSV = new DataTable();
            string[] strArray = strLine.Split(';');
            m_iColumnCount = strArray.Length;
            int iColCount = 0;
            foreach (string val in strArray)
            {
                string colName = string.Format("Column{0}", iColCount++);
                // The ninth column is decimal, so that field's text must convert to decimal under
                // the current culture when a row is filled.
                if (colName.Equals("Column8")) // "PREÇO EMBAL#(€)"
                    dtCSV.Columns.Add(colName, typeof(decimal));
                else
                    dtCSV.Columns.Add(colName, Type.GetType("System.String"));
            }
            return dtCSV;
        }

        private DataRow AddDataRowToTable(string strCSVLine, DataTable dt)
        {
            string[] strLineData = strCSVLine.Split(';');
            int iRowItemCount = strLineData.Length;
            int iRowCount = 0;
            DataRow drow = dt.NewRow();
            foreach (string val in strLineData)
            {
                // A line with more fields than the header line fails on the index. A line with
                // fewer fields leaves the remaining cells DBNull.
                drow[iRowCount] = val;
                iRowCount++;
            }
            dt.Rows.Add(drow);
            return drow;
        }
        #endregion exportacao_csv
    }
}
