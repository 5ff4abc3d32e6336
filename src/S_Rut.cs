using System;
namespace Util
{
	/// <summary>
	/// Validates a Chilean RUT: the digits of a number followed by its check character, which
	/// must be the one the number gives under the modulo-11 rule (weights 2 to 7 from the
	/// rightmost digit, repeating; 11 gives "0" and 10 gives "K").
	/// </summary>
	public class S_Rut
	{
		public bool Validar(string rut)
		{
			rut = rut.Replace(".", "");
			rut = rut.Replace("-", "");
			rut = rut.ToUpper();
			if(rut.Length < 2)
				return false;

			string numero = rut.Remove(rut.Length - 1);
			int suma = 0;
			int peso = 2;
			for(int i = numero.Length - 1; i >= 0; i--)
			{
				if(!Char.IsDigit(numero[i]))
					return false;
				suma += (numero[i] - '0') * peso;
				peso = peso == 7 ? 2 : peso + 1;
			}

			int resto = 11 - suma % 11;
			string digito = resto == 11 ? "0" : resto == 10 ? "K" : resto.ToString();
			return digito.Equals(rut.Substring(rut.Length - 1));
		}
	}
}
