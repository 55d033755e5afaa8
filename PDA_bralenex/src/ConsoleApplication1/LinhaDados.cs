/*
 * Holds one semicolon-separated record in an 11-slot array, where slot 0 is an ID whose first
 * character becomes Codigo. The constructor splits the text, and when the text has no ID it shifts
 * the fields right by one so slot 0 stays empty. ToString rebuilds the line with a state character
 * in front. Igual compares two records field by field and flags the case where only slot 8
 * differs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ConsoleApplication1
{
    public class LinhaDados
    {
        bool _encontrada = false; // disambiguação de 2 ou mais produtos que são iguais, apenas diferem na dosagem
        private char _codigo = '?';
        private string _dados; // E1011;VG METOTREXATO;METOTREXATO;...
        public string[] _array = new string[11];
        bool _temID;
        public bool _apenasPrecoDiferente = false;

        public char Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        public bool Encontrada
        {
            get { return _encontrada; }
            set { _encontrada = value; }
        }

        public string DadosSemID
        {
            get
            {
                if (!_temID)
                    return _dados;

                // Removes only up to the first ';' and keeps that ';', so "E1011;VG..." gives
                // ";VG...".
                return _dados.Remove(0, _dados.IndexOf(';'));
            }

            set
            { _dados = value; }
        }
        public LinhaDados(string valor, bool temID)
        {
            _dados = valor;
            _temID = temID;
            _array[0] = string.Empty;
            string[] arr = _dados.Split(';');
            // The text must have at most 11 fields with an ID, or 10 without one. Any slots it
            // doesn't fill stay null.
            Array.Copy(arr, 0, _array, _temID ? 0 : 1, arr.Length);
            if (_temID)
                _codigo = _array[0][0];
        }

        public int getID()
        {
            // Drops the code character, so "E1011" gives 1011.
            return int.Parse(_array[0].Remove(0, 1));
        }

        public double getPercentC()
        {
            // Drops the last character before parsing with the current culture, so "69%" gives 69
            // / 100 = 0.69.
            string perc = _array[9].Remove(_array[9].Length - 1, 1);
            return double.Parse(perc) / 100d;
        }

        public string ID
        {
            get { return _array[0]; }
            set { _array[0] = value; }
        }

        public string ToString(char estado)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(estado);
            sb.Append(_array[0]);
            // For 'D' only the state, the ID and one ';' are written, so ID "E1011" gives
            // "DE1011;". Any other state writes all ten fields after the ID.
            if (estado != 'D')
            {
                for (int i = 1; i < _array.Length; i++)
                {
                    sb.Append(';');
                    sb.Append(_array[i]);
                }
            }
            else 
            {
                sb.Append(";");
            }


            return sb.ToString();
        }

        public bool Igual(LinhaDados ld)
        {
            bool res = true;

            res = res && ld._array[1].Equals(_array[1]); // 1 - TJ - VFG
            res = res && ld._array[2].Equals(_array[2]); // 2 - AM
            res = res && ld._array[3].Equals(_array[3]); // 3 - DCI
            res = res && ld._array[4].Equals(_array[4]); // 4 - FF
            res = res && ld._array[5].Equals(_array[5]); // 5 - d
            res = res && ld._array[6].Equals(_array[6]); // 6 - DEF
            res = res && ld._array[7].Equals(_array[7]); // 7 - TJV
            res = res && ld._array[9].Equals(_array[9]); // 9 - TP
            res = res && ld._array[10].Equals(_array[10]); // 10 - TAF

            // Slot 8 is left out of the checks above. This sets the flag on this instance, not on
            // ld, and it is true only when every other field matches and slot 8 differs. Igual
            // therefore returns true only when slot 8 also matches.
            _apenasPrecoDiferente = res && !ld._array[8].Equals(_array[8]);

            return res && !_apenasPrecoDiferente;
        }
    }
}
