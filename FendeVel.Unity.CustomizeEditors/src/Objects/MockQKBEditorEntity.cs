/*
 * Implements IQKBEditorEntity with plain settable auto-properties and no behavior, so every value,
 * including ID, is whatever the caller assigns.
 */
using System;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class MockQKBEditorEntity : IQKBEditorEntity
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string FilePath { get; set; }
        public string Locale { get; set; }
        public string QKBPath { get; set; }
        public string ShortName { get; set; }
        public string Type { get; set; }
        public string ID { get; set; }
    }
}
