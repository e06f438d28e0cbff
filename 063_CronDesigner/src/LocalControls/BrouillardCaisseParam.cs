/*
 * Shows one check box for each single-bit value of CronArgsBrouillard.BrouillardOptions and
 * exposes the checked boxes as one combined flag value through Options.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LoadResources;
using RepGestionBase.Utilitaire.TacheCron;

namespace CronDesigner.LocalControls
{
    /// <summary>
    /// Ce que le brouillard de caisse ajoute aux totaux par règlement : une case par option.
    /// </summary>
    public class BrouillardCaisseParam : UserControl
    {
        private readonly Dictionary<CronArgsBrouillard.BrouillardOptions, CheckBox> _Cases = new Dictionary<CronArgsBrouillard.BrouillardOptions, CheckBox>();

        public BrouillardCaisseParam()
        {
            int y = 3;
            foreach (CronArgsBrouillard.BrouillardOptions o in Enum.GetValues(typeof(CronArgsBrouillard.BrouillardOptions)))
            {
                // Une case par option simple (les combinaisons nommées se lisent par leurs options).
                if ((int)o == 0 || ((int)o & ((int)o - 1)) != 0)
                    continue;
                CheckBox c = new CheckBox { Text = LoadPack.Translate(o.ToString()), Location = new Point(3, y), Width = 260 };
                _Cases[o] = c;
                Controls.Add(c);
                y += c.Height + 2;
            }
            // The height ends where the last box ended.
            Size = new Size(270, y);
        }

        public CronArgsBrouillard.BrouillardOptions Options
        {
            get
            {
                CronArgsBrouillard.BrouillardOptions r = 0;
                foreach (KeyValuePair<CronArgsBrouillard.BrouillardOptions, CheckBox> c in _Cases)
                    if (c.Value.Checked)
                        r |= c.Key;
                return r;
            }
            set
            {
                foreach (KeyValuePair<CronArgsBrouillard.BrouillardOptions, CheckBox> c in _Cases)
                    c.Value.Checked = (value & c.Key) == c.Key;
            }
        }
    }
}
