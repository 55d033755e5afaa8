/*
 * Synchronises the local database with an update server over HTTP. Each request carries the same
 * identifying headers (local version, device ID, OS major version) plus a MethodName header that
 * selects the server operation, and version numbers come back in response headers. NovaVersao only
 * checks whether a newer database exists. download fetches a gzip body of change lines, applies
 * each through Actualizar and then stores the new version number. lerCSVUpdate applies the same
 * D/I/U line codes from a local file.
 */
using System;
using System.IO;
using System.Net;
using ICSharpCode.SharpZipLib.GZip;
using System.Windows.Forms;
using System.Text;
using System.Threading;
namespace PDA_bralenex.AcessoDados
{
	public class Actualizacoes
	{

		public const string HD_LSV = "Local-Software-Version";
		public const string HD_LDBV = "Local-DB-Version";
		public const string HD_ID = "Local-ID";
		public const string HD_PLATAFORMA = "Local-Platform";
		public const string NDV = "New-Database-Version";

		private PDA_bralenex.Torratec.ServicoBD _servicoBD;
		private string _deviceID;
		
		public static void lerCSVUpdate(string file, 
            PDA_bralenex.Torratec.ServicoBD sbd)
		{
			StreamReader reader = new StreamReader(file, Encoding.Default);
			string line = string.Empty;
			try
			{
				while ((line= reader.ReadLine()) != null)
				{
					ConsoleApplication1.LinhaDados ld = new ConsoleApplication1.LinhaDados(line, true);
					switch (ld.Codigo)
					{
						case 'D':
							sbd.Apagar(ld.getID())   ;
							break;
						case 'I':
							sbd.inserir(ld);
							break;
						case 'U':
							sbd.actualizar(ld);
							break;
					}
				}
			}
			finally
			{
				reader.Close();
			}
		}

		/// <summary>
		/// This default endpoint is replaced in the constructor by the address the service returns.
		/// </summary>
		private string url = "http://updates.example/Guia/sync.aspx";

		/// <summary>
		/// The device ID and server address are read once here, so later changes in the service are
		/// not seen by this instance.
		/// </summary>
		public Actualizacoes(PDA_bralenex.Torratec.ServicoBD servicoBD)
		{
		    _servicoBD = servicoBD;
		    _deviceID = servicoBD.getDeviceID();
		    url = servicoBD.Servidor();
		}

		/// <summary>
		/// Returns the New-Software-Version response header, or null when the server omits it; no
		/// comparison with the local version is made here.
		/// </summary>
		public string NovaVersaoSoftware()
		{	  
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
			int lsv = _servicoBD.VersaoSOFT();
			
			req.Headers.Add(Actualizacoes.HD_LSV, lsv.ToString());
			req.Headers.Add("MethodName", "getLatestVersionInfo");
			req.Headers.Add(Actualizacoes.HD_ID, _deviceID);
			req.Headers.Add(Actualizacoes.HD_PLATAFORMA, Environment.OSVersion.Version.Major.ToString());
			
			req.UserAgent = "WM " + Environment.OSVersion.Version.Major.ToString();
			req.Timeout = 30000;
			HttpWebResponse res = (HttpWebResponse)req.GetResponse();
			string nsv = res.Headers["New-Software-Version"];
			res.Close();
			return nsv;
		}

		public bool NovaVersao()
		{
			
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
			int ldbv = _servicoBD.VersaoBD();
	  
			req.Headers.Add(HD_LDBV, ldbv.ToString());
			req.Headers.Add("MethodName", "getLatestGenericosDatabase");
			req.Headers.Add(HD_ID, _deviceID);
			req.Headers.Add(HD_PLATAFORMA, Environment.OSVersion.Version.Major.ToString());
			
			req.UserAgent = "WM " + Environment.OSVersion.Version.Major.ToString();
			// Check-Only is sent only by this method; the response body is not read, just the
			// version header.
			req.Headers.Add("Check-Only","true");
			req.Timeout = 90000;
			HttpWebResponse res = (HttpWebResponse)req.GetResponse();          
			string ndv = res.Headers[NDV];
			res.Close();
			if (ndv == null)
			{
				return false;
			}
			// The header is parsed as a double and truncated, so "12.0" reads as 12; a value equal
			// to the local version (12 against 12) gives false.
			int intndv = (int)double.Parse(ndv);
			if (intndv <= ldbv)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Sends the same request as NovaVersao, but without Check-Only and with the default
		/// timeout. With no New-Database-Version header, nothing is applied and the stored version
		/// stays.
		/// </summary>
		public void download()
		{
			
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
			int ldbv = _servicoBD.VersaoBD();
	  
			req.Headers.Add(Actualizacoes.HD_LDBV, ldbv.ToString());
			req.Headers.Add("MethodName", "getLatestGenericosDatabase");
			req.Headers.Add(HD_ID, _deviceID);
			req.Headers.Add(HD_PLATAFORMA, Environment.OSVersion.Version.Major.ToString());
		
			req.UserAgent = "WM " + Environment.OSVersion.Version.Major.ToString();
			HttpWebResponse res = (HttpWebResponse)req.GetResponse();
			string ndv = res.Headers[Actualizacoes.NDV];
			
			if (ndv == null)
			{
				res.Close();
				return;
			}
			Stream stream = res.GetResponseStream();
			GZipInputStream gzipStream = new GZipInputStream(stream);
			MemoryStream ms = new MemoryStream();
			int size = 2048;
			byte[] buffer = new byte[2048];
			while (true)
			{
				// Decompresses in 2048-byte chunks until Read returns 0, so the whole body is held
				// in memory before parsing.
				size = gzipStream.Read(buffer, 0, buffer.Length);
				if (size > 0)
				{
					ms.Write(buffer, 0, size);
				}
				else
				{
					break;
				}
			}

			res.Close();

			// GetBuffer can be longer than the data written, so only ms.Length bytes are decoded.
			string content = Encoding.Default.GetString(
				ms.GetBuffer(), 0, (int)ms.Length);

			
			StringReader sr = new StringReader(content);
			string linha = sr.ReadLine(); // 1 linha tem a versao da bd
			while ((linha = sr.ReadLine()) != null)
			{
				Actualizar(linha, _servicoBD);
			}
			// The version is recorded only after every line has been applied; if a line throws,
			// the old version stays stored and the next download sends it again.
			int nsdv = (int)double.Parse(ndv);
			_servicoBD.ActualizarVersaoBD(nsdv);


		}


		/// <summary>
		/// Does the same dispatch as lerCSVUpdate for a single line, against the service passed in
		/// rather than the instance's own.
		/// </summary>
		public void Actualizar(string linha,  PDA_bralenex.Torratec.ServicoBD sbd)
		{
			ConsoleApplication1.LinhaDados ld = new ConsoleApplication1.LinhaDados(linha, true);
			switch (ld.Codigo)
			{
				case 'D':
					sbd.Apagar(ld.getID());
					break;
				case 'I':
					sbd.inserir(ld);
					break;
				case 'U':
					sbd.actualizar(ld);
					break;
			}
		}
	}


}
