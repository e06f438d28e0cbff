/*
 * Describes the PrestaShop employee resource, read under "employees" with nodes named "employee",
 * and maps only its email. EMagasin builds one and walks all employees with ForEach to take the
 * first id for a newly created warehouse, so no other field is needed here.
 */
using System;
using sydaZo.PrestaShop.Types;

namespace sydaZo.PrestaShop.Objects
{
    public class Employee : PrestaShopXmlRestObject
    {
        [PrestaShopAttribute("email")]
        public PrestaShopString Mail { get { return this._Mail; } }
        private PrestaShopString _Mail = new PrestaShopString();

        public override string OutsideType
        {
            get
            {
                return "employees";
            }
        }

        public override string PrestaShopNodeName
        {
            get
            {
                return "employee";
            }
        }

        /// <summary>
        /// ctor par défaut
        /// </summary>
        /// <param name="webService">webService des web services PrestaShop</param>
        public Employee(PrestaShopWebService webService)
            : base(webService)
        {
        }


        /// <summary>
        /// Donne l'e-mail de l'utilisateur
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Shows the mapped email after "Utilisateur", or just that prefix if none was loaded.
            return String.Format("Utilisateur {0}", this.Mail.Value);
        }
    }
}
