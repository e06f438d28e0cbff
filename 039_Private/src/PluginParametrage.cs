/*
 * Registers the plugin under the name and specific need "Private" with priority 10000. It exposes
 * one entry, a PluginLectureCode wrapping PluginCodePrivate.
 */
using System.Windows.Forms;
using TemplateObjet.ParamsControl;
using GestionBase;
using LectureCodeBarres;

namespace Private
{
    public class PluginParametrage : PlugIns.Plugin
    {
        /// <summary>
        /// Both parameter methods only delegate to the base Plugin, so this plugin adds no settings
        /// of its own.
        /// </summary>
        public override void SetParamsList(ParamsSet Params)
        {
            base.SetParamsList(Params);
        }
        public override void ApplyParams(IParamsValues Options)
        {
            base.ApplyParams(Options);
        }

        protected override string GetSpecificsNeed()
        {
            return "Private";
        }

        protected override int GetPriority()
        {
            return 10000;
        }

        protected override string GetName()
        {
            return "Private";
        }

        protected override PlugIns.PluginEntry[] GetEntries()
        {
            PlugIns.PluginEntry[] result = 
            {
                new PluginLectureCode(typeof(PluginCodePrivate)),                
            };

            return result;
        }
    }


}
