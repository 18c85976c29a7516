// EF4 loads the EntityObject classes of an assembly only when it carries this attribute.
[assembly: System.Data.Objects.DataClasses.EdmSchema]

namespace Drabera.Data
{
    public partial class RubiDB
    {
        /// <summary>
        /// The connection string names the embedded model (RubiDB.csdl, .ssdl, .msl); "RubiDB" is
        /// the model's entity container, so the entity sets are found by their bare names.
        /// </summary>
        public RubiDB(string connectionString) : base(connectionString, "RubiDB")
        {
        }
    }
}
