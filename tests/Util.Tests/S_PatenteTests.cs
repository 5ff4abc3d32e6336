/*
 * Checks the check-character validation of S_Patente for old two-letter plates and new four-letter
 * plates, and of S_Rut for RUT numbers, with each expected character worked out in the comments
 * from the modulo-11 weights.
 */
using Util;
using Xunit;

namespace Util.Tests
{
    public class S_PatenteTests
    {
        // Digito del RUT: pesos 2,3,4,5,6,7 desde la derecha; 11 - suma % 11, 11 da "0" y 10 da "K".
        [Fact]
        public void PatenteAntigua()
        {
            // AA1234: "001" + "1234" = 0011234; 4*2 + 3*3 + 2*4 + 1*5 + 1*6 + 0*7 + 0*2 = 36; 36 % 11 = 3; 11 - 3 = 8
            Assert.True(new S_Patente().Validar("AA1234-8"));
            // Changing only the check character away from the computed 8 must fail.
            Assert.False(new S_Patente().Validar("AA1234-9"));
            // Lower case, dots and a comma as separator must all be accepted as the same plate.
            Assert.True(new S_Patente().Validar("aa.12.34,8"));
            // EY1234: "130" + "1234" = 1301234; 4*2 + 3*3 + 2*4 + 1*5 + 0*6 + 3*7 + 1*2 = 53; 53 % 11 = 9; 11 - 9 = 2
            Assert.True(new S_Patente().Validar("EY1234-2"));
            // LB1234: 1831234; 4*2 + 3*3 + 2*4 + 1*5 + 3*6 + 8*7 + 1*2 = 106; 106 % 11 = 7; 11 - 7 = 4
            Assert.True(new S_Patente().Validar("LB1234-4"));
            // LE1234: 1861234; 4*2 + 3*3 + 2*4 + 1*5 + 6*6 + 8*7 + 1*2 = 124; 124 % 11 = 3; 11 - 3 = 8
            Assert.True(new S_Patente().Validar("LE1234-8"));
        }

        [Fact]
        public void PatenteNueva()
        {
            // BCDF12: "1234" + "12" = 123412; 2*2 + 1*3 + 4*4 + 3*5 + 2*6 + 1*7 = 57; 57 % 11 = 2; 11 - 2 = 9
            Assert.True(new S_Patente().Validar("BCDF12-9"));
            Assert.False(new S_Patente().Validar("BCDF12-8"));
            Assert.True(new S_Patente().Validar("bcdf.12-9"));
        }

        [Fact]
        public void TextoCortoEsInvalido()
        {
            // Two characters are too short for a plate and must give false rather than throw.
            Assert.False(new S_Patente().Validar("AB"));
        }

        [Fact]
        public void Rut()
        {
            // 12345678: 8*2 + 7*3 + 6*4 + 5*5 + 4*6 + 3*7 + 2*2 + 1*3 = 138; 138 % 11 = 6; 11 - 6 = 5
            Assert.True(new S_Rut().Validar("12.345.678-5"));
            Assert.False(new S_Rut().Validar("12.345.678-6"));
            // 1000005: 5*2 + 1*2 (el septimo peso vuelve a 2) = 12; 12 % 11 = 1; 11 - 1 = 10 = K
            Assert.True(new S_Rut().Validar("1.000.005-k"));
            // 1000013: 3*2 + 1*3 + 1*2 = 11; 11 % 11 = 0; 11 - 0 = 11 = 0
            Assert.True(new S_Rut().Validar("1000013-0"));
            // S_Rut returns false as soon as its weighting loop reaches the A.
            Assert.False(new S_Rut().Validar("1A00013-0"));
        }
    }
}
