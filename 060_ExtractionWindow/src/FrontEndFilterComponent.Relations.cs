/*
 * Adds the conditions of the relations kept through Include(Entite, Relation, Table, No) to the
 * entity conditions, joined by AND.
 */
namespace ExtractionWindow
{
    public partial class FrontEndFilterComponent
    {
        /// <summary>La condition des entités et des relations retenues ("" sans condition).</summary>
        public override string SQLFilter
        {
            get
            {
                string entites = base.SQLFilter;
                string relations = SQLRelations();
                if (relations == "") return entites;
                // base.SQLFilter already comes in parentheses, so entities "(x)" and relations "y"
                // give "((x) AND y)".
                return entites == "" ? "(" + relations + ")" : "(" + entites + " AND " + relations + ")";
            }
        }
    }
}
