using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Resources.Extensions;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Tests
{
    /// <summary>
    /// The part's assembly carries WPF's ThemeInfo attribute, which Mono cannot load, so a ResourceManager built over
    /// the assembly fails while it reads the assembly's attributes. Tests hand the generated Resources class a manager
    /// over the same embedded .resources instead; the strings are the part's own.
    /// </summary>
    internal static class Env
    {
        private class EmbeddedResources : ResourceManager
        {
            private readonly DeserializingResourceReader reader;

            public EmbeddedResources(Assembly assembly, string name)
            {
                reader = new DeserializingResourceReader(assembly.GetManifestResourceStream(name + ".resources"));
            }

            // Only the entry asked for is read: the images among the others name a System.Drawing Mono can't bind.
            public override object GetObject(string name, CultureInfo culture)
            {
                var entry = reader.GetEnumerator();
                while (entry.MoveNext())
                {
                    if ((string)entry.Key == name) return entry.Value;
                }
                return null;
            }

            public override string GetString(string name, CultureInfo culture) { return (string)GetObject(name, culture); }
        }

        private static bool ready;

        public static void UseResources()
        {
            if (ready) return;
            var type = typeof(Properties.Resources);
            type.GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, new EmbeddedResources(type.Assembly, type.FullName));
            ready = true;
        }
    }

    /// <summary>
    /// One definition open in the editor: the container CustomizeEditorsManager.LaunchQKBEditor builds for it (the
    /// entity, its locale, the data access service) with the node model registered under its engine node's type name,
    /// as CustomizeEditorsModule registers it. The studio's error service and undo manager show WPF message boxes and
    /// hold WPF commands, so they stand empty here; nothing these tests run reaches them.
    /// </summary>
    internal class OpenDefinition
    {
        private readonly IUnityContainer container = new UnityContainer();

        public OpenDefinition(FendeVel.BlueFusionPP.Definition definition, bool readOnly = false)
        {
            Env.UseResources();
            var qkb = new DMSQKB("K", "Test QKB", Path.GetTempPath()) { HasPermissionToEdit = true, IsLockedByThisProcess = !readOnly };
            var locale = new QKBLocale(qkb, "ENUSA", "English (United States)");
            var entity = new QualityKnowledgeBases.Objects.Definition(definition, locale, null, QKBDefinitionTypes.Parse);
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            container.RegisterInstance<IQKBErrorService>(null);
            container.RegisterInstance<IQKBLocaleService>(null);
            container.RegisterInstance<IUndoManager>(null);
            container.RegisterType<ICustomizeDataAccessService, CustomizeDataAccessService>();
            container.RegisterInstance<IEntity>(entity);
            container.RegisterInstance<IQKBLocale>(locale);
            container.RegisterInstance(container.Resolve<ICustomizeDataAccessService>());
        }

        /// <summary>The node's model, made the way DefinitionPM.LoadNodes makes it.</summary>
        public INodePM Load<TModel>(FendeVel.BlueFusionPP.DefNode node) where TModel : INodePM
        {
            container.RegisterType<INodePM, TModel>(node.GetType().ToString());
            var pm = container.Resolve<INodePM>(node.GetType().ToString());
            ((NodePM)pm).InitialFromBlueFusion(node);
            return pm;
        }
    }
}
