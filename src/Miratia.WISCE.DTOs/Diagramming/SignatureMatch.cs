using System;
using System.Diagnostics.CodeAnalysis;

namespace Miratia.WISCE.DTOs.Diagramming
{    
    /// <summary>
    /// Represents a match between an incoming message and a DTO.
    /// </summary>
    public class SignatureMatch
    {
        #region Fields

        /// <summary>
        /// A plain holder for the parts of a message that matched a template; nothing here checks
        /// or links the fields.
        /// </summary>
        private DiagrammingBaseDTO _template;
        private int? _index;
        private int? _subIndex;
        private string _channel;
        private string _domain;
        private string _type;
        private string _prefix;
        private string _fieldName;
        private string _fieldValue;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the template.
        /// </summary>
        /// <value>The template.</value>
        public DiagrammingBaseDTO Template
        {
            get { return _template; }
            set { _template = value; }
        }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>The index.</value>
        public int? Index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// Gets or sets the sub index.
        /// </summary>
        /// <value>The sub index.</value>
        public int? SubIndex
        {
            get { return _subIndex; }
            set { _subIndex = value; }
        }

        /// <summary>
        /// Gets or sets the channel.
        /// </summary>
        /// <value>The channel.</value>
        public string Channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        /// <summary>
        /// Gets or sets the domain.
        /// </summary>
        /// <value>The domain.</value>
        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public string Type
        {
            // Type is null until assigned, and ToString then
            // shows an empty Type.
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Gets or sets the prefix.
        /// </summary>
        /// <value>
        /// The prefix.
        /// </value>
        public string Prefix
        {
            get { return _prefix; }
            set { _prefix = value; }
        }

        /// <summary>
        /// Gets or sets the name of the field.
        /// </summary>
        /// <value>
        /// The name of the field.
        /// </value>
        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        /// <summary>
        /// Gets or sets the field value.
        /// </summary>
        /// <value>
        /// The field value.
        /// </value>
        public string FieldValue
        {
            get { return _fieldValue; }
            set { _fieldValue = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Null fields appear as empty text, giving for example "Channel=;Domain=;Type=".
            return string.Format("Channel={0};Domain={1};Type={2}", Channel, Domain, Type);
        }

        #endregion
    }
}
