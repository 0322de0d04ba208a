/*
 * Declares plain data holders with public get/set properties and no logic, nested in ClassRest so
 * other code names them ClassRest.Chamada and ClassRest.Unidade.
 */
namespace ApiRest
{
    public class ClassRest
    {

        public ClassRest() { }

        /// <summary>
        /// Nothing here assigns values, so unset strings stay null and unset ints stay 0.
        /// </summary>
        public class Chamada
        {
            public string senha { get; set; }
            public string nome { get; set; }
            public string mensagem { get; set; }
            public int chamando { get; set; }
            public string path { get; set; }
            public string path_sala { get; set; }
            public int codigoPrioridade { get; set; }
            public string sala { get; set; }
            public string url { get; set; }
        }

        /// <summary>
        /// Creating one needs no ClassRest instance, as with any nested class.
        /// </summary>
        public class Unidade
        {
            public int ID { get; set; }
            public string Nome { get; set; }

            public string Enterprise { get; set; }

            public string Endereco { get; set; }

            public string Telefone { get; set; }
            public string Logo { get; set; }

        }
    }
}
