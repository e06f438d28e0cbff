/*
 * Defines two obsolete enumerations: the lifecycle states of a client order and the origin that
 * created an order. Each member carries a French Description attribute holding its display label.
 */
using System;
using System.ComponentModel;
using System.Net.NetworkInformation;
using TemplateObjet;
using Npgsql;
using NetworkLayer;
using LoadResources;

namespace RepCommon
{
    /// <summary>
    /// De Command_Client_State.
    /// </summary>
    [Obsolete]
public enum CdeClientState
    {
        /// <summary>
        /// Nouvelle is 0, so it is the default value of any uninitialized CdeClientState. Values 0
        /// to 4 run consecutively through validation and payment.
        /// </summary>
        [System.ComponentModel.Description("Nouvelle")]
        Nouvelle = 0,
        [System.ComponentModel.Description("Validée, en attente de paiement")]
        AttentePaiement = 1,
        [System.ComponentModel.Description("Validée, partiellement réglée")]
        PaiementPartiel = 2,
        [System.ComponentModel.Description("Validée, totalement réglée")]
        PaiementComplet = 3,
        [System.ComponentModel.Description("En préparation")]
        EnPreparation = 4,

        /// <summary>
        /// Waiting and shipping states step by tens, from 10 up to 40 for a finished order.
        /// </summary>
        [System.ComponentModel.Description("En attente de marchandises")]
        MiseEnAttente = 10,
        [System.ComponentModel.Description("En attente d'envoi")]
        AttenteEnvoi = 20,
        [System.ComponentModel.Description("Partiellement envoyée")]
        PartiellementEnvoyee = 30,
        [System.ComponentModel.Description("Traitée")]
        Finie = 40,

        /// <summary>
        /// Cancellation states sit at 50 and 51, so both compare greater than every other state.
        /// </summary>
        [System.ComponentModel.Description("Annulée")]
        Annulee = 50,
        [System.ComponentModel.Description("Partiellement Annulée")]
        PartiellementAnnulee = 51,
    }

    /// <summary>
    /// Type de commande: origine de la création de l'opération
    /// </summary>
    [Obsolete]
public enum TypeCdeClient
    {
        /// <summary>
        /// Internet is 0, so it is the default value of any uninitialized TypeCdeClient.
        /// </summary>
        [System.ComponentModel.Description("Internet")]
        Internet = 0,
        [System.ComponentModel.Description("Réservation")]
        Reservation = 1,
        [System.ComponentModel.Description("Commande client")]
        Negoce = 2,
        [System.ComponentModel.Description("Devis")]
        Devis = 3,
    };
}
