/*
 * Keeps the list of saved knowledge base entries that XmlSerializer writes under a
 * SavedQualityKnowledgeBases root, with one QualityKnowledgeBases element per entry.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FendeVel.Unity.QualityKnowledgeBases.Services
{
	[XmlRoot("SavedQualityKnowledgeBases")]
	public class SavedQualityKnowledgeBases
	{
		private readonly List<QualityKnowledgeBase> _QualityKnowledgeBases = new List<QualityKnowledgeBase>();
		[XmlElement("QualityKnowledgeBases")]
		public List<QualityKnowledgeBase> QualityKnowledgeBases => _QualityKnowledgeBases;

		public void AddQualityKnowledgeBase(QualityKnowledgeBase QualityKnowledgeBase)
		{
			// Null entries are dropped, so this method never adds a null to the list.
			if (QualityKnowledgeBase != null)
			{
				_QualityKnowledgeBases.Add(QualityKnowledgeBase);
			}
		}

		/// <summary>
		/// Removes the first entry found by the list's equality check, which is reference equality
		/// because Equals is not overridden. An entry that is not in the list is ignored.
		/// </summary>
		public void RemoveQualityKnowledgeBase(QualityKnowledgeBase QualityKnowledgeBase)
		{
			_QualityKnowledgeBases.Remove(QualityKnowledgeBase);
		}
	}
}
