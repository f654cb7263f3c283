/*
 * Describes one saved knowledge base entry: its name, directory, default flag and private flag are
 * written and read as XML attributes.
 */
using System.Xml.Serialization;

namespace FendeVel.Unity.QualityKnowledgeBases.Services
{
	public class QualityKnowledgeBase
	{

		bool _private;

		[XmlAttribute]
		public string Name
		{
			get;
			set;
		}

		[XmlAttribute]
		public string Directory
		{
			get;
			set;
		}

		[XmlAttribute]
		public bool Default
		{
			get;
			set;
		}

		[XmlAttribute]
		public bool Private
		{
			get { return _private; }
			set { _private = value; }
		}
	}
}
