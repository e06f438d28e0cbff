/*
 * Declares the Post enumeration, whose 39 members carry explicit consecutive integer values from 0
 * to 38, with no gaps or repeats.
 */
namespace torbeZo
{
    public enum Post
    {
        /// <summary>
        /// Zero is also the default value of any unassigned Post field or array element.
        /// </summary>
        ident = 0,
        nom = 1,
        prenom = 2,
        tel1 = 3,
        tel2 = 4,
        sex = 5,
        jj1 = 6,
        jj2 = 7,
        jj3 = 8,
        mm1 = 9,
        mm2 = 10,
        mm3 = 11,
        aa1 = 12,
        aa2 = 13,
        aa3 = 14,
        crit1 = 15,
        crit2 = 16,
        crit3 = 17,
        mail = 18,
        motdepasse = 19,
        typemailingmembre = 20,
        adresse1 = 21,
        adresse2 = 22,
        adresse3 = 23,
        codepostal = 24,
        ville = 25,
        tel3 = 26,
        Fax = 27,
        pays = 28,
        datecreateclient = 29,
        Md5 = 30,
        sizephoto = 31,
        photo = 32,
        datevalidite = 33,
        datecreation = 34,
        p100 = 35,
        code = 36,
        nbcode = 37,
        /// <summary>
        /// A member added after this one without an explicit value would get 39.
        /// </summary>
        datemaj = 38
    }
}
