/*
 * Nests a call record inside an otherwise empty class, and the record can flatten itself into a
 * string array.
 */
namespace Painel_Eletronico.Models
{
      class LastCall
    {

        public class LastCallModel
        {
            public int Id { get; set; }

            public string Senha { get; set; }

            public string FirstName { get; set; }

            public string Status { get; set; }

            public string DateCall { get; set; }

            /// <summary>
            /// Builds a new array on every read in the order Senha, FirstName, Status, DateCall,
            /// and Id is left out.
            /// </summary>
            public string[] ItemArray => new[] { Senha, FirstName, Status, DateCall };
        }
    }


}
