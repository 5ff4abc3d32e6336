/*
 * Checks whether an input string has a correct check character: it turns the letters into digits
 * and passes the result to S_Rut().Validar. Validar strips separators, splits off the last
 * character as the check character, and chooses between two letter layouts by whether the third
 * and fourth characters parse as a number. In the older layout, getNumLetrasAntigua replaces the
 * two leading letters with a three-digit code. In the newer layout, getNumLetrasNueva replaces
 * each of the first four characters with one digit. The rebuilt string plus the check character
 * goes to S_Rut, and any exception inside the second try block becomes false.
 */
using System;
namespace Util
{
	/// <summary>
	/// The class has no fields, so one instance can be reused across calls, or a new one made each
	/// time, with the same results.
	/// </summary>
	public class S_Patente
	{
		/// <summary>
		/// Returns true only when S_Rut().Validar accepts the rebuilt string. A null argument
		/// throws at the first Replace, and an input that is empty after stripping throws at the
		/// Substring below, because neither step is inside a try block. Other short or malformed
		/// input ends in false through the final catch.
		/// </summary>
		public bool Validar(string patente)
		{
			// Dots, hyphens and commas act only as separators, so "AB.12-34-K" and "AB1234K" reach
			// the same checks; spaces and any other characters are kept.
			patente = patente.Replace(".", "");
			patente = patente.Replace("-", "");
			patente = patente.Replace(",", "");
			// Upper-casing must happen before the lookups, since both mapping methods compare
			// against upper-case literals with case-sensitive Equals.
			patente = patente.ToUpper();

			// The last character is held back so it can be appended after the letters are
			// converted. For "AB1234K" it is "K".
			string codigo_verificador = patente.Substring(patente.Length - 1, 1);
			// From here on patente excludes the check character, so "AB1234K" becomes "AB1234",
			// and every index below counts from the start of this shortened string.
			patente = patente.Remove(patente.Length - 1);

			// The layout flag is set only if positions 2 and 3 parse as an Int32. A parse failure,
			// or a string shorter than four characters, throws inside the try and leaves the newer
			// layout selected.
			bool isPatenteAntigua = false;
			try
			{
				// The parsed value is discarded; only whether Parse throws matters. "12" succeeds,
				// while "DF" throws a FormatException.
				Int32.Parse(patente.Substring(2, 2));
				isPatenteAntigua = true;
			}
			catch
			{
				isPatenteAntigua = false;
			}

			// Any exception from the Substring or Remove calls, or from S_Rut().Validar, is caught
			// at the bottom and reported as false rather than propagated.
			try
			{
				// Older layout example: "AB1234" with check "K" becomes "008" + "1234" + "K" =
				// "0081234K". If the two letters are not in the table, the empty code makes the
				// string three characters shorter, and the outcome then rests on S_Rut alone.
				if(isPatenteAntigua)
					return new S_Rut().Validar(getNumLetrasAntigua(patente.Substring(0, 2)) + patente.Remove(0, 2) + codigo_verificador);
				else
				{
					// Newer layout: each of the first four characters is converted on its own, and
					// the digits are concatenated in order.
					string num = "";
					// Characters with no mapping, such as vowels or digits, add nothing, so num
					// can end up shorter than four digits. "BCDF" gives "1234".
					foreach(char c in patente.Substring(0, 4))
						num += getNumLetrasNueva(c.ToString());

					// Everything after the four converted characters is appended unchanged before
					// the check character. "BCDF12" with check "3" gives "1234" + "12" + "3" =
					// "1234123".
					return new S_Rut().Validar(num + patente.Remove(0, 4) + codigo_verificador);
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Maps one plate letter of the newer style to a single digit. Only the letters listed here
		/// are mapped. Any other input, including a digit or a lower-case letter, returns an empty
		/// string. Several letters share the same digit (for example C and R
		/// both give "2"), so the mapping cannot be reversed.
		/// </summary>
		private string getNumLetrasNueva(string letra_patente)
		{
			#region numeros nueva
				// Checks run top to bottom with ordinal, case-sensitive Equals, and the first
				// match returns. Each key is one distinct letter, so at most one check can match.
				if(letra_patente.Equals("B"))
					return "1";
				if(letra_patente.Equals("C"))
					return "2";
				if(letra_patente.Equals("D"))
					return "3";
				if(letra_patente.Equals("F"))
					return "4";
				if(letra_patente.Equals("G"))
					return "5";
				if(letra_patente.Equals("H"))
					return "6";
				if(letra_patente.Equals("J"))
					return "7";
				if(letra_patente.Equals("K"))
					return "8";
				if(letra_patente.Equals("L"))
					return "9";
				// B, C, D, F, G, H, J, K, L give 1 through 9, and P closes this first run with 0.
				if(letra_patente.Equals("P"))
					return "0";
				// A second run starts here at 2, so R through Z give 2 through 9, and no letter in
				// this run gives 1 or 0.
				if(letra_patente.Equals("R"))
					return "2";
				if(letra_patente.Equals("S"))
					return "3";
				if(letra_patente.Equals("T"))
					return "4";
				if(letra_patente.Equals("V"))
					return "5";
				if(letra_patente.Equals("W"))
					return "6";
				if(letra_patente.Equals("X"))
					return "7";
				if(letra_patente.Equals("Y"))
					return "8";
				if(letra_patente.Equals("Z"))
					return "9";

				// The empty result means Validar's concatenation loses that position instead of
				// throwing.
				return "";
			#endregion
		}

		/// <summary>
		/// Maps the two leading letters of an older-layout input to a zero-padded three-digit
		/// string. Checks run in order, and the first ordinal Equals match returns. The table has
		/// three blocks. The block starting here returns values leaving remainder 1 when divided by
		/// 3 (001, 004, up to 469). The block starting at "BA" returns remainder 2 (002 up to 470).
		/// The block starting at "CA" returns multiples of 3 (003 up to 471). Anything not listed
		/// yields an empty string.
		/// </summary>
		private string getNumLetrasAntigua(string letra_patente)
		{
			#region numeros antigua
			// "AA" gives "001", and each following entry in this block adds 3, so "EA" gives "004"
			// and "HA" gives "007".
			if(letra_patente.Equals("AA"))
				return "001";
			if(letra_patente.Equals("EA"))
				return "004";
			if(letra_patente.Equals("HA"))
				return "007";
			if(letra_patente.Equals("EB"))
				return "010";
			if(letra_patente.Equals("HB"))
				return "013";
			if(letra_patente.Equals("EC"))
				return "016";
			if(letra_patente.Equals("HC"))
				return "019";
			if(letra_patente.Equals("FD"))
				return "022";
			if(letra_patente.Equals("AE"))
				return "025";
			if(letra_patente.Equals("EE"))
				return "028";
			if(letra_patente.Equals("HE"))
				return "031";
			if(letra_patente.Equals("CF"))
				return "034";
			if(letra_patente.Equals("GF"))
				return "037";
			if(letra_patente.Equals("BG"))
				return "040";
			if(letra_patente.Equals("FG"))
				return "043";
			if(letra_patente.Equals("BH"))
				return "046";
			if(letra_patente.Equals("FH"))
				return "049";
			if(letra_patente.Equals("AJ"))
				return "052";
			if(letra_patente.Equals("EJ"))
				return "055";
			if(letra_patente.Equals("HJ"))
				return "058";
			if(letra_patente.Equals("EK"))
				return "061";
			if(letra_patente.Equals("HK"))
				return "064";
			if(letra_patente.Equals("CL"))
				return "067";
			if(letra_patente.Equals("GL"))
				return "070";
			// Keys are not in alphabetical order, so finding or adding an entry means searching by
			// value, not by position. "BN" gives "073" here, between "GL" and "FN".
			if(letra_patente.Equals("BN"))
				return "073";
			if(letra_patente.Equals("FN"))
				return "076";
			if(letra_patente.Equals("AP"))
				return "079";
			if(letra_patente.Equals("EP"))
				return "082";
			if(letra_patente.Equals("HP"))
				return "085";
			if(letra_patente.Equals("CR"))
				return "088";
			if(letra_patente.Equals("GR"))
				return "091";
			if(letra_patente.Equals("BS"))
				return "094";
			if(letra_patente.Equals("FS"))
				return "097";
			if(letra_patente.Equals("AT"))
				return "100";
			if(letra_patente.Equals("ET"))
				return "103";
			if(letra_patente.Equals("HT"))
				return "106";
			if(letra_patente.Equals("CU"))
				return "109";
			if(letra_patente.Equals("GU"))
				return "112";
			if(letra_patente.Equals("BY"))
				return "115";
			if(letra_patente.Equals("FY"))
				return "118";
			if(letra_patente.Equals("AX"))
				return "121";
			if(letra_patente.Equals("EX"))
				return "124";
			if(letra_patente.Equals("HX"))
				return "127";
			if(letra_patente.Equals("EY"))
				return "130";
			if(letra_patente.Equals("HY"))
				return "133";
			if(letra_patente.Equals("CZ"))
				return "136";
			if(letra_patente.Equals("GZ"))
				return "139";
			// Keys starting with D are grouped from here on in this block, giving 142 through 160
			// in steps of 3.
			if(letra_patente.Equals("DD"))
				return "142";
			if(letra_patente.Equals("DG"))
				return "145";
			if(letra_patente.Equals("DJ"))
				return "148";
			if(letra_patente.Equals("DN"))
				return "151";
			if(letra_patente.Equals("DS"))
				return "154";
			if(letra_patente.Equals("DY"))
				return "157";
			if(letra_patente.Equals("DZ"))
				return "160";
			if(letra_patente.Equals("KC"))
				return "163";
			if(letra_patente.Equals("KF"))
				return "166";
			if(letra_patente.Equals("KJ"))
				return "169";
			if(letra_patente.Equals("KN"))
				return "172";
			if(letra_patente.Equals("KS"))
				return "175";
			if(letra_patente.Equals("KV"))
				return "178";
			if(letra_patente.Equals("KZ"))
				return "181";
			if(letra_patente.Equals("LC"))
				return "184";
			if(letra_patente.Equals("LF"))
				return "187";
			if(letra_patente.Equals("LJ"))
				return "190";
			if(letra_patente.Equals("LN"))
				return "193";
			if(letra_patente.Equals("LS"))
				return "196";
			if(letra_patente.Equals("LV"))
				return "199";
			if(letra_patente.Equals("LZ"))
				return "202";
			if(letra_patente.Equals("NC"))
				return "205";
			if(letra_patente.Equals("NF"))
				return "208";
			if(letra_patente.Equals("NJ"))
				return "211";
			if(letra_patente.Equals("NN"))
				return "214";
			if(letra_patente.Equals("NS"))
				return "217";
			if(letra_patente.Equals("NV"))
				return "220";
			if(letra_patente.Equals("PA"))
				return "223";
			if(letra_patente.Equals("PD"))
				return "226";
			if(letra_patente.Equals("PG"))
				return "229";
			if(letra_patente.Equals("PK"))
				return "232";
			if(letra_patente.Equals("PP"))
				return "235";
			if(letra_patente.Equals("PU"))
				return "238";
			if(letra_patente.Equals("PY"))
				return "241";
			if(letra_patente.Equals("RA"))
				return "244";
			if(letra_patente.Equals("RD"))
				return "247";
			if(letra_patente.Equals("RG"))
				return "250";
			if(letra_patente.Equals("RK"))
				return "253";
			if(letra_patente.Equals("RP"))
				return "256";
			if(letra_patente.Equals("RT"))
				return "259";
			if(letra_patente.Equals("RX"))
				return "262";
			if(letra_patente.Equals("HZ"))
				return "265";
			if(letra_patente.Equals("SC"))
				return "268";
			if(letra_patente.Equals("SF"))
				return "271";
			if(letra_patente.Equals("SJ"))
				return "274";
			if(letra_patente.Equals("SN"))
				return "277";
			if(letra_patente.Equals("SS"))
				return "280";
			if(letra_patente.Equals("SV"))
				return "283";
			if(letra_patente.Equals("SZ"))
				return "286";
			if(letra_patente.Equals("TC"))
				return "289";
			if(letra_patente.Equals("TF"))
				return "292";
			if(letra_patente.Equals("TJ"))
				return "295";
			if(letra_patente.Equals("TN"))
				return "298";
			if(letra_patente.Equals("TS"))
				return "301";
			if(letra_patente.Equals("TV"))
				return "304";
			if(letra_patente.Equals("TZ"))
				return "307";
			if(letra_patente.Equals("UC"))
				return "310";
			if(letra_patente.Equals("UF"))
				return "313";
			if(letra_patente.Equals("UJ"))
				return "316";
			if(letra_patente.Equals("UN"))
				return "319";
			if(letra_patente.Equals("US"))
				return "322";
			if(letra_patente.Equals("UV"))
				return "325";
			if(letra_patente.Equals("UZ"))
				return "328";
			if(letra_patente.Equals("VC"))
				return "331";
			if(letra_patente.Equals("VF"))
				return "334";
			if(letra_patente.Equals("VJ"))
				return "337";
			if(letra_patente.Equals("VN"))
				return "340";
			if(letra_patente.Equals("VS"))
				return "343";
			if(letra_patente.Equals("VV"))
				return "346";
			if(letra_patente.Equals("VZ"))
				return "349";
			if(letra_patente.Equals("XC"))
				return "352";
			if(letra_patente.Equals("XF"))
				return "355";
			if(letra_patente.Equals("XJ"))
				return "358";
			if(letra_patente.Equals("XM"))
				return "361";
			if(letra_patente.Equals("XQ"))
				return "364";
			if(letra_patente.Equals("XT"))
				return "367";
			if(letra_patente.Equals("XX"))
				return "370";
			if(letra_patente.Equals("YA"))
				return "373";
			if(letra_patente.Equals("JB"))
				return "376";
			if(letra_patente.Equals("JE"))
				return "379";
			if(letra_patente.Equals("YE"))
				return "382";
			if(letra_patente.Equals("YH"))
				return "385";
			if(letra_patente.Equals("YL"))
				return "388";
			if(letra_patente.Equals("YR"))
				return "391";
			if(letra_patente.Equals("YU"))
				return "394";
			if(letra_patente.Equals("YY"))
				return "397";
			if(letra_patente.Equals("ZB"))
				return "400";
			if(letra_patente.Equals("ZE"))
				return "403";
			if(letra_patente.Equals("ZH"))
				return "406";
			if(letra_patente.Equals("ZK"))
				return "409";
			if(letra_patente.Equals("JG"))
				return "412";
			if(letra_patente.Equals("ZP"))
				return "415";
			if(letra_patente.Equals("ZT"))
				return "418";
			// "ZX" gives "421", the last value of the first run of this block before the jump
			// below.
			if(letra_patente.Equals("ZX"))
				return "421";
			// The codes jump from "421" to "430". Across all three blocks, nothing between "424"
			// and "429" is ever returned.
			if(letra_patente.Equals("WA"))
				return "430";
			if(letra_patente.Equals("WD"))
				return "433";
			if(letra_patente.Equals("WG"))
				return "436";
			if(letra_patente.Equals("WK"))
				return "439";
			if(letra_patente.Equals("WP"))
				return "442";
			if(letra_patente.Equals("WT"))
				return "445";
			if(letra_patente.Equals("JK"))
				return "448";
			if(letra_patente.Equals("WX"))
				return "451";
			if(letra_patente.Equals("ZW"))
				return "454";
			if(letra_patente.Equals("UW"))
				return "457";
			if(letra_patente.Equals("RW"))
				return "460";
			if(letra_patente.Equals("LW"))
				return "463";
			// The M keys sit at the end of each block. Here "MY" gives "466" and "MU" gives "469",
			// the highest values in this block.
			if(letra_patente.Equals("MY"))
				return "466";
			if(letra_patente.Equals("MU"))
				return "469";

			// The second block starts at "002" and steps by 3. "FA" gives "005" and "AB" gives
			// "008", so each value sits one above a first-block value.
			if(letra_patente.Equals("BA"))
				return "002";
			if(letra_patente.Equals("FA"))
				return "005";
			if(letra_patente.Equals("AB"))
				return "008";
			if(letra_patente.Equals("FB"))
				return "011";
			if(letra_patente.Equals("AC"))
				return "014";
			if(letra_patente.Equals("FC"))
				return "017";
			if(letra_patente.Equals("BD"))
				return "020";
			if(letra_patente.Equals("GD"))
				return "023";
			if(letra_patente.Equals("BE"))
				return "026";
			if(letra_patente.Equals("FE"))
				return "029";
			if(letra_patente.Equals("AF"))
				return "032";
			if(letra_patente.Equals("EF"))
				return "035";
			if(letra_patente.Equals("HF"))
				return "038";
			if(letra_patente.Equals("CG"))
				return "041";
			if(letra_patente.Equals("HG"))
				return "044";
			if(letra_patente.Equals("CH"))
				return "047";
			if(letra_patente.Equals("GH"))
				return "050";
			if(letra_patente.Equals("BJ"))
				return "053";
			if(letra_patente.Equals("FJ"))
				return "056";
			if(letra_patente.Equals("BK"))
				return "059";
			if(letra_patente.Equals("FK"))
				return "062";
			if(letra_patente.Equals("AL"))
				return "065";
			if(letra_patente.Equals("EL"))
				return "068";
			if(letra_patente.Equals("HL"))
				return "071";
			if(letra_patente.Equals("CN"))
				return "074";
			if(letra_patente.Equals("GN"))
				return "077";
			if(letra_patente.Equals("BP"))
				return "080";
			if(letra_patente.Equals("FP"))
				return "083";
			if(letra_patente.Equals("AR"))
				return "086";
			if(letra_patente.Equals("ER"))
				return "089";
			if(letra_patente.Equals("HR"))
				return "092";
			if(letra_patente.Equals("CS"))
				return "095";
			if(letra_patente.Equals("GS"))
				return "098";
			if(letra_patente.Equals("BT"))
				return "101";
			if(letra_patente.Equals("FT"))
				return "104";
			if(letra_patente.Equals("AU"))
				return "107";
			if(letra_patente.Equals("EU"))
				return "110";
			if(letra_patente.Equals("HU"))
				return "113";
			if(letra_patente.Equals("CY"))
				return "116";
			if(letra_patente.Equals("GY"))
				return "119";
			if(letra_patente.Equals("BX"))
				return "122";
			if(letra_patente.Equals("FX"))
				return "125";
			if(letra_patente.Equals("BY"))
				return "128";
			if(letra_patente.Equals("FY"))
				return "131";
			if(letra_patente.Equals("AZ"))
				return "134";
			if(letra_patente.Equals("EZ"))
				return "137";
			if(letra_patente.Equals("DA"))
				return "140";
			if(letra_patente.Equals("DE"))
				return "143";
			if(letra_patente.Equals("DH"))
				return "146";
			if(letra_patente.Equals("DK"))
				return "149";
			if(letra_patente.Equals("DP"))
				return "152";
			if(letra_patente.Equals("DT"))
				return "155";
			if(letra_patente.Equals("DX"))
				return "158";
			if(letra_patente.Equals("KA"))
				return "161";
			if(letra_patente.Equals("KD"))
				return "164";
			if(letra_patente.Equals("KG"))
				return "167";
			if(letra_patente.Equals("KK"))
				return "170";
			if(letra_patente.Equals("KP"))
				return "173";
			if(letra_patente.Equals("KT"))
				return "176";
			if(letra_patente.Equals("KX"))
				return "179";
			if(letra_patente.Equals("LA"))
				return "182";
			if(letra_patente.Equals("LD"))
				return "185";
			if(letra_patente.Equals("LG"))
				return "188";
			if(letra_patente.Equals("LK"))
				return "191";
			if(letra_patente.Equals("LP"))
				return "194";
			if(letra_patente.Equals("LT"))
				return "197";
			if(letra_patente.Equals("LX"))
				return "200";
			if(letra_patente.Equals("NA"))
				return "203";
			if(letra_patente.Equals("ND"))
				return "206";
			if(letra_patente.Equals("NG"))
				return "209";
			if(letra_patente.Equals("NK"))
				return "212";
			if(letra_patente.Equals("NP"))
				return "215";
			if(letra_patente.Equals("NT"))
				return "218";
			if(letra_patente.Equals("NY"))
				return "221";
			if(letra_patente.Equals("PB"))
				return "224";
			if(letra_patente.Equals("PE"))
				return "227";
			if(letra_patente.Equals("PH"))
				return "230";
			if(letra_patente.Equals("PL"))
				return "233";
			if(letra_patente.Equals("PS"))
				return "236";
			if(letra_patente.Equals("PV"))
				return "239";
			if(letra_patente.Equals("PZ"))
				return "242";
			if(letra_patente.Equals("RB"))
				return "245";
			if(letra_patente.Equals("RE"))
				return "248";
			if(letra_patente.Equals("RH"))
				return "251";
			if(letra_patente.Equals("RL"))
				return "254";
			if(letra_patente.Equals("RR"))
				return "257";
			if(letra_patente.Equals("RU"))
				return "260";
			if(letra_patente.Equals("RY"))
				return "263";
			if(letra_patente.Equals("SA"))
				return "266";
			if(letra_patente.Equals("SD"))
				return "269";
			if(letra_patente.Equals("SG"))
				return "272";
			if(letra_patente.Equals("SK"))
				return "275";
			if(letra_patente.Equals("SP"))
				return "278";
			if(letra_patente.Equals("ST"))
				return "281";
			if(letra_patente.Equals("SX"))
				return "284";
			if(letra_patente.Equals("TA"))
				return "287";
			if(letra_patente.Equals("TD"))
				return "290";
			if(letra_patente.Equals("TG"))
				return "293";
			if(letra_patente.Equals("TK"))
				return "296";
			if(letra_patente.Equals("TP"))
				return "299";
			if(letra_patente.Equals("TT"))
				return "302";
			if(letra_patente.Equals("TX"))
				return "305";
			if(letra_patente.Equals("UA"))
				return "308";
			if(letra_patente.Equals("UD"))
				return "311";
			if(letra_patente.Equals("UG"))
				return "314";
			if(letra_patente.Equals("UK"))
				return "317";
			if(letra_patente.Equals("UP"))
				return "320";
			if(letra_patente.Equals("UT"))
				return "323";
			if(letra_patente.Equals("UX"))
				return "326";
			if(letra_patente.Equals("VA"))
				return "329";
			if(letra_patente.Equals("VD"))
				return "332";
			if(letra_patente.Equals("VG"))
				return "335";
			if(letra_patente.Equals("VK"))
				return "338";
			if(letra_patente.Equals("VP"))
				return "341";
			if(letra_patente.Equals("VT"))
				return "344";
			if(letra_patente.Equals("VX"))
				return "347";
			if(letra_patente.Equals("XA"))
				return "350";
			if(letra_patente.Equals("XD"))
				return "353";
			if(letra_patente.Equals("XG"))
				return "356";
			if(letra_patente.Equals("XK"))
				return "359";
			if(letra_patente.Equals("XN"))
				return "362";
			if(letra_patente.Equals("XR"))
				return "365";
			if(letra_patente.Equals("XU"))
				return "368";
			if(letra_patente.Equals("XY"))
				return "371";
			if(letra_patente.Equals("YB"))
				return "374";
			if(letra_patente.Equals("JC"))
				return "377";
			if(letra_patente.Equals("YC"))
				return "380";
			if(letra_patente.Equals("YF"))
				return "383";
			if(letra_patente.Equals("YJ"))
				return "386";
			if(letra_patente.Equals("YN"))
				return "389";
			if(letra_patente.Equals("YS"))
				return "392";
			if(letra_patente.Equals("YV"))
				return "395";
			if(letra_patente.Equals("YZ"))
				return "398";
			if(letra_patente.Equals("ZC"))
				return "401";
			if(letra_patente.Equals("ZF"))
				return "404";
			if(letra_patente.Equals("ZI"))
				return "407";
			if(letra_patente.Equals("ZL"))
				return "410";
			if(letra_patente.Equals("JH"))
				return "413";
			if(letra_patente.Equals("ZR"))
				return "416";
			if(letra_patente.Equals("ZU"))
				return "419";
			// "ZY" gives "422", the last value before this block also jumps, to "431" at "WB".
			if(letra_patente.Equals("ZY"))
				return "422";
			if(letra_patente.Equals("WB"))
				return "431";
			if(letra_patente.Equals("WE"))
				return "434";
			if(letra_patente.Equals("WH"))
				return "437";
			if(letra_patente.Equals("WL"))
				return "440";
			if(letra_patente.Equals("WR"))
				return "443";
			if(letra_patente.Equals("WU"))
				return "446";
			if(letra_patente.Equals("WV"))
				return "449";
			if(letra_patente.Equals("WY"))
				return "452";
			if(letra_patente.Equals("YW"))
				return "455";
			if(letra_patente.Equals("TW"))
				return "458";
			if(letra_patente.Equals("PW"))
				return "461";
			if(letra_patente.Equals("KW"))
				return "464";
			if(letra_patente.Equals("MX"))
				return "467";
			// "MT" gives "470", the highest value in the second block.
			if(letra_patente.Equals("MT"))
				return "470";

			// The third block starts at "003" and steps by 3 through "423", then continues from
			// "432" to "471".
			if(letra_patente.Equals("CA"))
				return "003";
			if(letra_patente.Equals("GA"))
				return "006";
			if(letra_patente.Equals("CB"))
				return "009";
			if(letra_patente.Equals("GB"))
				return "012";
			if(letra_patente.Equals("BC"))
				return "015";
			if(letra_patente.Equals("GC"))
				return "018";
			if(letra_patente.Equals("ED"))
				return "021";
			if(letra_patente.Equals("HD"))
				return "024";
			if(letra_patente.Equals("CE"))
				return "027";
			if(letra_patente.Equals("GE"))
				return "030";
			if(letra_patente.Equals("BF"))
				return "033";
			if(letra_patente.Equals("FF"))
				return "036";
			if(letra_patente.Equals("AG"))
				return "039";
			if(letra_patente.Equals("EG"))
				return "042";
			if(letra_patente.Equals("AH"))
				return "045";
			if(letra_patente.Equals("EH"))
				return "048";
			if(letra_patente.Equals("HH"))
				return "051";
			if(letra_patente.Equals("CJ"))
				return "054";
			if(letra_patente.Equals("GJ"))
				return "057";
			if(letra_patente.Equals("CK"))
				return "060";
			if(letra_patente.Equals("GK"))
				return "063";
			if(letra_patente.Equals("BL"))
				return "066";
			if(letra_patente.Equals("FL"))
				return "069";
			if(letra_patente.Equals("AN"))
				return "072";
			if(letra_patente.Equals("EN"))
				return "075";
			if(letra_patente.Equals("HN"))
				return "078";
			if(letra_patente.Equals("CP"))
				return "081";
			if(letra_patente.Equals("GP"))
				return "084";
			if(letra_patente.Equals("BR"))
				return "087";
			if(letra_patente.Equals("FR"))
				return "090";
			if(letra_patente.Equals("AS"))
				return "093";
			if(letra_patente.Equals("ES"))
				return "096";
			if(letra_patente.Equals("HS"))
				return "099";
			if(letra_patente.Equals("CT"))
				return "102";
			if(letra_patente.Equals("GT"))
				return "105";
			if(letra_patente.Equals("BU"))
				return "108";
			if(letra_patente.Equals("FU"))
				return "111";
			if(letra_patente.Equals("AY"))
				return "114";
			if(letra_patente.Equals("EY"))
				return "117";
			if(letra_patente.Equals("HY"))
				return "120";
			if(letra_patente.Equals("CX"))
				return "123";
			if(letra_patente.Equals("GX"))
				return "126";
			if(letra_patente.Equals("CY"))
				return "129";
			if(letra_patente.Equals("GY"))
				return "132";
			if(letra_patente.Equals("BZ"))
				return "135";
			if(letra_patente.Equals("FZ"))
				return "138";
			if(letra_patente.Equals("DB"))
				return "141";
			if(letra_patente.Equals("DF"))
				return "144";
			if(letra_patente.Equals("DI"))
				return "147";
			if(letra_patente.Equals("DL"))
				return "150";
			if(letra_patente.Equals("DR"))
				return "153";
			if(letra_patente.Equals("DU"))
				return "156";
			if(letra_patente.Equals("DY"))
				return "159";
			if(letra_patente.Equals("KB"))
				return "162";
			if(letra_patente.Equals("KE"))
				return "165";
			if(letra_patente.Equals("KH"))
				return "168";
			if(letra_patente.Equals("KL"))
				return "171";
			if(letra_patente.Equals("KR"))
				return "174";
			if(letra_patente.Equals("KU"))
				return "177";
			if(letra_patente.Equals("KY"))
				return "180";
			if(letra_patente.Equals("LB"))
				return "183";
			if(letra_patente.Equals("LE"))
				return "186";
			if(letra_patente.Equals("LH"))
				return "189";
			if(letra_patente.Equals("LL"))
				return "192";
			if(letra_patente.Equals("LR"))
				return "195";
			if(letra_patente.Equals("LU"))
				return "198";
			if(letra_patente.Equals("LY"))
				return "201";
			if(letra_patente.Equals("NB"))
				return "204";
			if(letra_patente.Equals("NE"))
				return "207";
			if(letra_patente.Equals("NH"))
				return "210";
			if(letra_patente.Equals("NL"))
				return "213";
			if(letra_patente.Equals("NR"))
				return "216";
			if(letra_patente.Equals("NU"))
				return "219";
			if(letra_patente.Equals("NZ"))
				return "222";
			if(letra_patente.Equals("PC"))
				return "225";
			if(letra_patente.Equals("PF"))
				return "228";
			if(letra_patente.Equals("PJ"))
				return "231";
			if(letra_patente.Equals("PN"))
				return "234";
			if(letra_patente.Equals("PT"))
				return "237";
			if(letra_patente.Equals("PX"))
				return "240";
			if(letra_patente.Equals("NX"))
				return "243";
			if(letra_patente.Equals("RC"))
				return "246";
			if(letra_patente.Equals("RF"))
				return "249";
			if(letra_patente.Equals("RJ"))
				return "252";
			if(letra_patente.Equals("RN"))
				return "255";
			if(letra_patente.Equals("RS"))
				return "258";
			if(letra_patente.Equals("RV"))
				return "261";
			if(letra_patente.Equals("RZ"))
				return "264";
			if(letra_patente.Equals("SB"))
				return "267";
			if(letra_patente.Equals("SE"))
				return "270";
			if(letra_patente.Equals("SH"))
				return "273";
			if(letra_patente.Equals("SL"))
				return "276";
			if(letra_patente.Equals("SR"))
				return "279";
			if(letra_patente.Equals("SU"))
				return "282";
			if(letra_patente.Equals("SY"))
				return "285";
			if(letra_patente.Equals("TB"))
				return "288";
			if(letra_patente.Equals("TE"))
				return "291";
			if(letra_patente.Equals("TH"))
				return "294";
			if(letra_patente.Equals("TL"))
				return "297";
			if(letra_patente.Equals("TR"))
				return "300";
			if(letra_patente.Equals("TU"))
				return "303";
			if(letra_patente.Equals("TY"))
				return "306";
			if(letra_patente.Equals("UB"))
				return "309";
			if(letra_patente.Equals("UE"))
				return "312";
			if(letra_patente.Equals("UH"))
				return "315";
			if(letra_patente.Equals("UL"))
				return "318";
			if(letra_patente.Equals("UR"))
				return "321";
			if(letra_patente.Equals("UU"))
				return "324";
			if(letra_patente.Equals("UY"))
				return "327";
			if(letra_patente.Equals("VB"))
				return "330";
			if(letra_patente.Equals("VE"))
				return "333";
			if(letra_patente.Equals("VH"))
				return "336";
			if(letra_patente.Equals("VL"))
				return "339";
			if(letra_patente.Equals("VR"))
				return "342";
			if(letra_patente.Equals("VU"))
				return "345";
			if(letra_patente.Equals("VY"))
				return "348";
			if(letra_patente.Equals("XB"))
				return "351";
			if(letra_patente.Equals("XE"))
				return "354";
			if(letra_patente.Equals("XH"))
				return "357";
			if(letra_patente.Equals("XL"))
				return "360";
			if(letra_patente.Equals("XP"))
				return "363";
			if(letra_patente.Equals("XS"))
				return "366";
			if(letra_patente.Equals("XV"))
				return "369";
			if(letra_patente.Equals("XZ"))
				return "372";
			if(letra_patente.Equals("JA"))
				return "375";
			if(letra_patente.Equals("JD"))
				return "378";
			if(letra_patente.Equals("YD"))
				return "381";
			if(letra_patente.Equals("YG"))
				return "384";
			if(letra_patente.Equals("YK"))
				return "387";
			if(letra_patente.Equals("YP"))
				return "390";
			if(letra_patente.Equals("YT"))
				return "393";
			if(letra_patente.Equals("YX"))
				return "396";
			if(letra_patente.Equals("ZA"))
				return "399";
			if(letra_patente.Equals("ZD"))
				return "402";
			if(letra_patente.Equals("ZG"))
				return "405";
			if(letra_patente.Equals("ZJ"))
				return "408";
			if(letra_patente.Equals("JF"))
				return "411";
			if(letra_patente.Equals("ZN"))
				return "414";
			if(letra_patente.Equals("ZS"))
				return "417";
			if(letra_patente.Equals("ZV"))
				return "420";
			// "ZZ" gives "423", the last value before this block's jump to "432" at "WC".
			if(letra_patente.Equals("ZZ"))
				return "423";
			if(letra_patente.Equals("WC"))
				return "432";
			if(letra_patente.Equals("WF"))
				return "435";
			if(letra_patente.Equals("WJ"))
				return "438";
			if(letra_patente.Equals("WN"))
				return "441";
			if(letra_patente.Equals("WS"))
				return "444";
			if(letra_patente.Equals("JJ"))
				return "447";
			if(letra_patente.Equals("WW"))
				return "450";
			if(letra_patente.Equals("WZ"))
				return "453";
			if(letra_patente.Equals("XW"))
				return "456";
			if(letra_patente.Equals("SW"))
				return "459";
			if(letra_patente.Equals("NW"))
				return "462";
			if(letra_patente.Equals("MZ"))
				return "465";
			if(letra_patente.Equals("MV"))
				return "468";
			// "MS" gives "471", the highest code any key in the table returns.
			if(letra_patente.Equals("MS"))
				return "471";

			// Returned when no key matches, such as a pair of digits or unlisted letters. Validar
			// then concatenates nothing in place of the letters, as traced in its older-layout
			// branch.
			return "";
			#endregion
		}
	}
}
