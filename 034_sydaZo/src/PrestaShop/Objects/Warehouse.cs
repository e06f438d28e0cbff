/*
 * Describes the PrestaShop warehouse resource, sent under "warehouses" with nodes named
 * "warehouse". Each property maps one XML field through PrestaShopAttribute to a private holder
 * created with the object. EMagasin fills reference, name and currency on every export, and fills
 * employee and address only when creating.
 */
using System;
using sydaZo.PrestaShop.Types;

namespace sydaZo.PrestaShop.Objects
{
    public class Warehouse : PrestaShopXmlRestObject
    {

        /// <summary>
        /// Links are ids of other PrestaShop resources; EMagasin sets employee and address only
        /// during creation.
        /// </summary>
        [PrestaShopAttribute("id_employee")]
        public PrestaShopID EmployeeID { get { return this._IdEmployee; } }

        [PrestaShopAttribute("id_currency")]
        public PrestaShopID CurrencyID { get { return this._IdCurrency; } }

        [PrestaShopAttribute("id_address")]
        public PrestaShopID AddressID { get { return this._IdAddress; } }

        /// <summary>
        /// Reference holds the "MAG POLARIS n" key that EMagasin also builds from each row.
        /// </summary>
        [PrestaShopAttribute("reference")]
        public PrestaShopString Reference { get { return this._Reference; } }

        [PrestaShopAttribute("name")]
        public PrestaShopString Name { get { return this._Name; } }

        [PrestaShopAttribute("management_type")]
        public PrestaShopString ManagementType { get { return this._ManagementType; } }

        private PrestaShopID _IdCurrency = new PrestaShopID();
        private PrestaShopID _IdAddress = new PrestaShopID();
        private PrestaShopID _IdEmployee = new PrestaShopID();
        private PrestaShopString _Reference = new PrestaShopString();
        private PrestaShopString _Name = new PrestaShopString();
        /// <summary>
        /// Starts at "WA" for every instance; EMagasin never sets it, so exported warehouses keep
        /// this value.
        /// </summary>
        private PrestaShopString _ManagementType = new PrestaShopString("WA");


        public override string OutsideType
        {
            get
            {
                return "warehouses";
            }
        }

        public override string PrestaShopNodeName
        {
            get
            {
                return "warehouse";
            }
        }

        /// <summary>
        /// ctor par défaut
        /// </summary>
        /// <param name="webService">webService des web services PrestaShop</param>
        public Warehouse(PrestaShopWebService webService)
            : base(webService)
        {
        }


        /// <summary>
        /// Donne la référence de l'entrepôt
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Prints "Entrepôt" followed by the reference, for example "Entrepôt MAG POLARIS 12".
            return String.Format("Entrepôt {0}", this.Reference.Value);
        }
    }
}
