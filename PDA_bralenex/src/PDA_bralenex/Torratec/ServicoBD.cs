/*
 * Gives the rest of the program access to a SQL Server Compact database file beside the executing
 * assembly, through one SqlDatabase created in the constructor. The five ler_ methods return the
 * distinct values of one Medicamentos column, filtered by the values chosen for the other four.
 * pesquisa returns whole rows in one of several sort orders. All six build their WHERE clause and
 * its parameters through getFiltroDados. The remaining methods read single values from
 * Configuracao, store a device identifier on first use, and insert, update or delete Medicamentos
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.Mobile.DataAccess;
using System.Data.Common;
using ConsoleApplication1;
using System.Data.SqlServerCe;
using System.Globalization;

namespace PDA_bralenex.Torratec
{
    public class ServicoBD
    {

        /// <summary>
        /// Created once in the constructor and used by every query in this class.
        /// </summary>
        private SqlDatabase db;

        public ServicoBD()
        {
            // Takes the directory of the running assembly's CodeBase and appends the file name
            // with '/'. The whole path is quoted in the connection string so that spaces in it are
            // kept.
            string path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
            db = new SqlDatabase(String.Format("Data Source=\"{0}\"", path + "/bralenexMobile.sdf"));
        }

        /// <summary>
        /// Passes Dados.PESQUISA_TODOS in place of its own column so that only the other four
        /// selections filter the result. There is no ORDER BY, so values come back in whatever
        /// order the engine returns them.
        /// </summary>
        public List<String> ler_GF(String SGF, String DCI, String FF, String D)
        {
            // The column name goes into {0} inside brackets because it contains spaces and
            // accents. The filter text goes into {1} and is empty when nothing is selected.
            String query = "select distinct [{0}] from Medicamentos {1}";
            List<DbParameter> parametros = new List<DbParameter>();
            query = String.Format(query, "GRUPO FARMACOTERAPÊUTICO", getFiltroDados(Dados.PESQUISA_TODOS, SGF, DCI, FF, D, parametros));
            DbDataReader rd = db.ExecuteReader(query, parametros.ToArray());
            List<String> result = new List<String>();
            while (rd.Read())
            {
                result.Add(rd[0].ToString());
            }
            rd.Close();
            return result;
        }

        /// <summary>
        /// Same pattern as ler_GF for SUBGRUPO FARMACOTERAPÊUTICO, leaving out the subgroup filter.
        /// </summary>
        public List<String> ler_SGF(String GF, String DCI, String FF, String D)
        {
            String query = "select distinct [{0}] from Medicamentos {1}";
            List<DbParameter> parametros = new List<DbParameter>();
            query = String.Format(query, "SUBGRUPO FARMACOTERAPÊUTICO", getFiltroDados(GF, Dados.PESQUISA_TODOS, DCI, FF, D, parametros));
            DbDataReader rd = db.ExecuteReader(query, parametros.ToArray());
            List<String> result = new List<String>();
            while (rd.Read())
            {
                result.Add(rd[0].ToString());
            }
            rd.Close();
            return result;
        }

        /// <summary>
        /// Same pattern for DCI/GENÉRICO, leaving out its own filter.
        /// </summary>
        public List<String> ler_DCI(String GF, String SGF, String FF, String D)
        {
            String query = "select distinct [{0}] from Medicamentos {1}";
            List<DbParameter> parametros = new List<DbParameter>();
            query = String.Format(query, "DCI/GENÉRICO", getFiltroDados(GF, SGF, Dados.PESQUISA_TODOS, FF, D, parametros));
            DbDataReader rd = db.ExecuteReader(query, parametros.ToArray());
            // 100 is only the starting capacity; further rows are still added.
            List<String> result = new List<string>(100);

            while (rd.Read())
            {
                result.Add(rd[0].ToString());
            }
            rd.Close();
            return result;
        }

        /// <summary>
        /// Same pattern for FORMA FARMACÊUTICA.
        /// </summary>
        public List<String> ler_FF(String GF, String SGF, String DCI, String D)
        {
            String query = "select distinct [{0}] from Medicamentos {1}";
            List<DbParameter> parametros = new List<DbParameter>();
            query = String.Format(query, "FORMA FARMACÊUTICA", getFiltroDados(GF, SGF, DCI, Dados.PESQUISA_TODOS, D, parametros));
            DbDataReader rd = db.ExecuteReader(query, parametros.ToArray());
            List<String> result = new List<String>();
            while (rd.Read())
            {
                result.Add(rd[0].ToString());
            }
            rd.Close();
            return result;
        }

        /// <summary>
        /// Same pattern for DOSAGEM.
        /// </summary>
        public List<String> ler_D(String GF, String SGF, String DCI, String FF)
        {
            String query = "select distinct [{0}] from Medicamentos {1}";
            List<DbParameter> parametros = new List<DbParameter>();
            query = String.Format(query, "DOSAGEM", getFiltroDados(GF, SGF, DCI, FF, Dados.PESQUISA_TODOS, parametros));
            DbDataReader rd = db.ExecuteReader(query, parametros.ToArray());
            List<String> result = new List<String>();
            while (rd.Read())
            {
                result.Add(rd[0].ToString());
            }
            rd.Close();
            return result;

        }

        /// <summary>
        /// Returns every matching row as an 11-string array. ordenacao picks the first sort column
        /// and asc sets the direction of that column alone; the later keys keep fixed directions.
        /// Any unrecognised ordenacao falls to the DCI/GENÉRICO order.
        /// </summary>
        public List<String[]> pesquisa(string GF, string SGF, string DCI, string FF, string D,string ordenacao,bool asc)
        {
            string query = String.Empty;
            String orderby = asc ? "asc" : "desc";
            switch (ordenacao)
            {
                case "TITULAR DE AIM":
                    query = "select * from Medicamentos {0} order by [TITULAR DE AIM] {1}," +
                        " [DCI/GENÉRICO], [TAXA COMP#] desc, [PREÇO EMBAL#(€)]";
                    break;

                case "PREÇO EMBAL#(€)":
                    query = "select * from Medicamentos {0} order by [PREÇO EMBAL#(€)] {1}," +
                        " [TITULAR DE AIM], [DCI/GENÉRICO], [TAXA COMP#] desc";
                    break;
                case "DIMENSÃO EMBAL/NºUNID/VOLUME":
                    // Sorts by the leading number of the package text. For '30 ml', charindex
                    // finds the space at 3, substring takes '30 ' and convert gives 30. With no
                    // space, the whole text is converted.
                    query = @"select * from medicamentos {0} order by convert(int, 
CASE charindex(' ',[DIMENSÃO EMBAL/NºUNID/VOLUME], 0)
WHEN 0 THEN substring([DIMENSÃO EMBAL/NºUNID/VOLUME], 1, len([DIMENSÃO EMBAL/NºUNID/VOLUME]))
ELSE substring([DIMENSÃO EMBAL/NºUNID/VOLUME], 1, charindex(' ',[DIMENSÃO EMBAL/NºUNID/VOLUME], 0))
END
) {1}";
                    break;
                default:
                    query = "select * from Medicamentos {0} order by [DCI/GENÉRICO] {1}," +
                        " [TAXA COMP#] desc, [PREÇO EMBAL#(€)], [TITULAR DE AIM]";
                    break;
            }
            List<DbParameter> parametros = new List<DbParameter>();
            // getFiltroDados fills parametros as it builds the WHERE text, so this same list must
            // go to ExecuteReader.
            query = String.Format(query, getFiltroDados(GF, SGF, DCI, FF, D, parametros),orderby);

            DbDataReader rd = db.ExecuteReader(query, parametros.ToArray());
            List<String[]> result = new List<String[]>();
            try
            {
                // Columns are read by position, so this array follows the table's column order.
                // Index 8 must hold a double, which is formatted as currency with the current
                // culture.
                while (rd.Read())
                {
                    result.Add(new String[] {
                        rd[0].ToString()
                        ,rd[1].ToString()
                        ,rd[2].ToString()
                        ,rd[3].ToString()
                        ,rd[4].ToString()
                        ,rd[5].ToString()
                        ,rd[6].ToString()
                        ,rd[7].ToString()
                        ,((Double)rd[8]).ToString("C")
                        ,rd[9].ToString()
                        ,rd[10].ToString()
                    });
                }
            }
            finally
            {
                // The finally block closes the reader even when a cast or read throws.
                rd.Close();
            }
            return result;
        }

        private String getFiltroDados(String GF, String SGF, String DCI, String FF, String D, List<DbParameter> parametros)
        {
            StringBuilder sb = new StringBuilder();
            if (GF != null && !GF.Equals(Dados.PESQUISA_TODOS))
            {
                sb.Append(String.Format("[{0}] = {1} ", "GRUPO FARMACOTERAPÊUTICO", "@GF"));
                parametros.Add(new SqlCeParameter("@GF", GF));
            }
            if (SGF != null && !SGF.Equals(Dados.PESQUISA_TODOS))
            {
                // The AND prefix is added only when an earlier clause exists. Otherwise the empty
                // prefix just leaves a leading space.
                sb.Append(String.Format("{2} [{0}] = {1} ", "SUBGRUPO FARMACOTERAPÊUTICO", "@SGF",sb.Length > 0 ? "AND" : ""));
                parametros.Add(new SqlCeParameter("@SGF", SGF));
            }
            if (DCI != null && !DCI.Equals(Dados.PESQUISA_TODOS))
            {
                sb.Append(String.Format("{2} [{0}] = {1} ", "DCI/GENÉRICO", "@DCI",sb.Length > 0 ? "AND" : ""));
                parametros.Add(new SqlCeParameter("@DCI", DCI));
            }
            if (FF != null && !FF.Equals(Dados.PESQUISA_TODOS))
            {
                sb.Append(String.Format("{2} [{0}] = {1} ", "FORMA FARMACÊUTICA", "@FF",sb.Length > 0 ? "AND" : ""));
                parametros.Add(new SqlCeParameter("@FF", FF));
            }

            if (D != null && !D.Equals(Dados.PESQUISA_TODOS))
            {
                sb.Append(String.Format("{2} [{0}] = {1} ", "DOSAGEM", "@D",sb.Length > 0 ? "AND" : ""));
                parametros.Add(new SqlCeParameter("@D", D));
            }
            // With no clause the empty string is returned, so the caller's query has no WHERE at
            // all.
            if (sb.Length > 0)
            {

                return sb.Insert(0, "WHERE ").ToString();
            }
            return String.Empty;

        }


        /// <summary>
        /// Returns 0 when Configuracao has no row. Otherwise it returns the first row's value,
        /// which must be an int.
        /// </summary>
        public int VersaoBD()
        {
            object aux = db.ExecuteScalar("select VersaoBD from Configuracao");
            if (aux != null)
            {
                return (int)aux;
            }
            return 0;
        }

        public int VersaoSOFT()
        {
            object aux = db.ExecuteScalar("select VersaoSOFT from Configuracao");
            if (aux != null)
            {
                return (int)aux;
            }
            return 0;
        }

        /// <summary>
        /// Returns an empty string when Configuracao has no row.
        /// </summary>
        public String Servidor()
        {
            object aux = db.ExecuteScalar("select Servidor from Configuracao");
            if (aux != null)
            {
                return (string)aux;
            }
            return String.Empty;
        }

        /// <summary>
        /// When the stored value is not a string (no row, or NULL), fetches the id from
        /// DeviceID.DeviceID, writes it to all Configuracao rows and returns it. Once a row holds
        /// it, later calls return the stored value.
        /// </summary>
        public String getDeviceID()
        {
            object aux = db.ExecuteScalar("select DeviceID from Configuracao");
            if (!(aux is String))
            {
                String deviceID = DeviceID.DeviceID.GetDeviceID();
                db.ExecuteNonQuery("update Configuracao set DeviceID = @DeviceID", new DbParameter[] { Parametro("@DeviceID", deviceID) });
                return deviceID;
            }
            return (String)aux;
        }

        /// <summary>
        /// v is an int, so the concatenated SQL holds only its digits. The statement updates all
        /// Configuracao rows.
        /// </summary>
        public void ActualizarVersaoBD(int v)
        {
            db.ExecuteScalar("update Configuracao set VersaoBD = " + v);
        }

        /// <summary>
        /// Deletes the row with this ID; the int is appended to the SQL as text.
        /// </summary>
        public void Apagar(int id)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("delete from Medicamentos WHERE ID = ");
            sb.Append(id);
            db.ExecuteNonQuery(sb.ToString());
        }


        /// <summary>
        /// Inserts by position, so ID and p1 to p10 must match the Medicamentos column order. p1 to
        /// p7 go through Parametro, which turns null into an empty string. ID, p8, p9 and p10 are
        /// passed without Parametro.
        /// </summary>
        public void inserir(LinhaDados ld)
        {
            StringBuilder sb = new StringBuilder();
            List<DbParameter> parametros = new List<DbParameter>();
            sb.Append("insert into Medicamentos VALUES(");
            sb.Append("@ID,");
            parametros.Add(new SqlCeParameter("@ID", ld.getID()));
            sb.Append("@p1,");
            parametros.Add(Parametro("@p1", ld._array[1]));
            sb.Append("@p2,");
            parametros.Add(Parametro("@p2", ld._array[2]));
            sb.Append("@p3,");
            parametros.Add(Parametro("@p3", ld._array[3]));
            sb.Append("@p4,");
            parametros.Add(Parametro("@p4", ld._array[4]));
            sb.Append("@p5,");
            parametros.Add(Parametro("@p5", ld._array[5]));
            sb.Append("@p6,");
            parametros.Add(Parametro("@p6", ld._array[6]));
            sb.Append("@p7,");
            parametros.Add(Parametro("@p7", ld._array[7]));
            sb.Append("@p8,");
            // Commas become dots and the text is parsed with the invariant culture, so '12,50' and
            // '12.50' both give 12.5.
            parametros.Add(new SqlCeParameter("@p8", Double.Parse(ld._array[8].Replace(',', '.'), CultureInfo.InvariantCulture)));
            sb.Append("@p9,");
            parametros.Add(new SqlCeParameter("@p9", ld.getPercentC()));
            sb.Append("@p10");
            parametros.Add(new SqlCeParameter("@p10", ld._array[10]));
            sb.Append(")");
            db.ExecuteNonQuery(sb.ToString(), parametros.ToArray());
        }

        /// <summary>
        /// Changes only the price of the row whose ID matches ld. The price is parsed the same way
        /// as in inserir.
        /// </summary>
        public void actualizar(LinhaDados ld)
        {
            StringBuilder sb = new StringBuilder();
            List<DbParameter> parametros = new List<DbParameter>();
            sb.Append("update Medicamentos SET [");
            sb.Append("PREÇO EMBAL#(€)");
            sb.Append("] = ");
            sb.Append("@Preco");
            parametros.Add(new SqlCeParameter("@Preco", Double.Parse(ld._array[8].Replace(',', '.'), CultureInfo.InvariantCulture)));
            sb.Append(" WHERE ID = ");
            sb.Append("@ID");
            parametros.Add(new SqlCeParameter("@ID", ld.getID()));
            db.ExecuteNonQuery(sb.ToString(), parametros.ToArray());
        }

        /// <summary>
        /// Turns null into an empty string so that the parameter always carries a string value.
        /// </summary>
        private static SqlCeParameter Parametro(String nome, String valor)
        {
            return new SqlCeParameter(nome, valor ?? String.Empty);
        }
    }
}
