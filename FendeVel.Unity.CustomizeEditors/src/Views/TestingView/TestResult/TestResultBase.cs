/*
 * The shared base for node test results. The constructor stores the container and view key and
 * resolves the error service. Setting Model casts the node output to T and calls LoadResult
 * straight away. Because of that, NodePM, and InputValue where it is used, must be assigned before
 * Model: QKBDefType and Label both read NodePM. Label chooses between the group message and the
 * subclass's changed or no-change text. Dispose releases the output when it is a BlueFusionPP
 * Output.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Framework.Logging;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Unity;
using System;
using System.Reflection;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public abstract partial class TestResultBase<T> : ITestResult, IDisposable
    {
        /// <summary>
        /// A static field of a generic class, so each closed type gets its own field, but all of
        /// them use the same namespace-named logger.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        protected IUnityContainer container;
        protected IQKBErrorService svcError;
        protected T output;

        public TestResultBase(IUnityContainer container, string viewKey)
        {
            this.container = container;
            ResultViewKey = viewKey;
            // Resolved at construction, so the container must already have IQKBErrorService
            // registered.
            svcError = this.container.Resolve<IQKBErrorService>();
        }

        protected abstract void LoadResult();

        protected QKBDefinitionTypes QKBDefType
        {
            get
            {
                // Requires NodePM to be set and to implement IDefinitionNodePM; otherwise the cast
                // throws.
                return ((IDefinitionNodePM)NodePM).Definition.DefType;
            }
        }

        protected virtual string ChangedText
        {
            get
            {
                return Resources.TestResultPaneChangedLabel;
            }
        }

        protected virtual string NoChangedText
        {
            get
            {
                return Resources.TestResultPaneNoChangedLabel;
            }
        }

        public string Log
        {
            get;
            protected set;
        }

        public string ResultViewKey
        {
            get;
            private set;
        }

        public INodeTestPM NodePM
        {
            get;
            set;
        }

        public object InputValue
        {
            get;
            set;
        }

        public int Sensitivity
        {
            get;
            set;
        }

        public object Model
        {
            set
            {
                // Throws InvalidCastException when the value is not a T. Loading happens inside
                // this setter, so every property LoadResult reads must be set beforehand.
                output = (T)value;
                LoadResult();
            }
        }

        public bool IsChanged
        {
            get;
            protected set;
        }

        public virtual void GenerateViewPM()
        {
        }

        public virtual string Label
        {
            get
            {
                IGroupNodePM groupPM = NodePM as IGroupNodePM;
                // Only a group that actually has child nodes gets the group format; an empty group
                // falls through to the plain texts.
                if (groupPM != null && groupPM.NodeCount > 0)
                {
                    return string.Format(IsChanged ? Resources.TestResultPaneChangedLabelForGroupFmt : Resources.TestResultPaneNoChangedLabelForGroupFmt, groupPM.LastChildName);
                }

                if (!IsChanged)
                    return NoChangedText;

                return ChangedText;
            }
        }

        public virtual void Dispose()
        {
            // Only outputs derived from Output are destroyed; a null output or any other type is
            // left alone.
            Output bfppOutput = output as Output;
            if (bfppOutput != null)
            {
                bfppOutput.Destroy();
            }
        }
    }
}
