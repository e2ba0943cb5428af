/*
 * Holds the fields shared by every diagram item: identity (ID, Name, Title, Type, Ref), placement
 * keys (Channel, Index, SubIndex, Count), naming parts (Prefix, FieldName, FieldValue, Domain) and
 * signatures, several carrying ResolveAttribute settings such as token names and defaults. Tag
 * ties an item to the object it stands for and is kept out of XML, and SetTag changes it while
 * raising ElementChanged. CloneElement gives a shallow copy cut off from tag and listeners, which
 * subclasses such as BlockDTO deepen. CompareTo orders items by Index, then SubIndex, falling back
 * to names when neither has an Index.
 */
#pragma warning disable

namespace Miratia.WISCE.DTOs.Diagramming
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using System;

    public abstract class DiagrammingBaseDTO : BaseDTO, IComparable<DiagrammingBaseDTO>
    {
        private string prefix;

        private string fieldValue;
        
        private string fieldName;

        private string domain;

        private string reference;
        
        private string channel;
        
        private System.Nullable<int> index;
        
        private System.Nullable<int> subIndex;
        
        private System.Nullable<int> count;

        private string type;
        
        private SignatureDTO[] signatures;
        
        private string name;
        
        private string title;

        private string typeDisplayName;

        /// <summary>
        /// Backing field of ID.
        /// </summary>
        protected string m_backingField = string.Empty;

        protected DiagrammingBaseDTO()
        {
        }

        /// <summary>
        /// The name both defines the name token and has other tokens replaced within it.
        /// </summary>
        /// <summary>
        /// Identifier of the item (a panel's reference code).
        /// </summary>
        [XmlIgnore]
        public string ID
        {
            get
            {
                return this.m_backingField;
            }
            set
            {
                this.m_backingField = value;
            }
        }

        /// <summary>
        /// Serves as the key in a parent block's m_elements and is returned by ToString, so it also
        /// decides the order of items when neither has an Index.
        /// </summary>
        [ResolveAttribute(ReplaceTokens=true, DefineToken="name")]
        public virtual string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }
        
        [ResolveAttribute(DefineToken="type")]
        public virtual string Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        /// <summary>
        /// Marked with a default of %domain% and token replacement; the property itself stores only
        /// what was set.
        /// </summary>
        [ResolveAttribute(DefaultValue="%domain%", ReplaceTokens=true)]
        public virtual string TypeDisplayName
        {
            get
            {
                return this.typeDisplayName;
            }
            set
            {
                this.typeDisplayName = value;
            }
        }
        
        public virtual string Ref
        {
            get
            {
                return this.reference;
            }
            set
            {
                this.reference = value;
            }
        }
        
        /// <summary>
        /// BlockDTO overrides this to use its own blockChannel, so for a block this field is not
        /// used.
        /// </summary>
        [ResolveAttribute(DefineToken="channel", TokenTransform="longchannel:L=Left,R=Right")]
        public virtual string Channel
        {
            get
            {
                return this.channel;
            }
            set
            {
                this.channel = value;
            }
        }
        
        [ResolveAttribute(DefineToken="index")]
        public virtual System.Nullable<int> Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
            }
        }
        
        [ResolveAttribute(DefineToken="subindex")]
        public virtual System.Nullable<int> SubIndex
        {
            get
            {
                return this.subIndex;
            }
            set
            {
                this.subIndex = value;
            }
        }
        
        [ResolveAttribute(DefineToken="count")]
        public virtual System.Nullable<int> Count
        {
            get
            {
                return this.count;
            }
            set
            {
                this.count = value;
            }
        }
        
        [ResolveAttribute(DefineToken="domain")]
        public virtual string Domain
        {
            get
            {
                return this.domain;
            }
            set
            {
                this.domain = value;
            }
        }
        
        [XmlArray("Signatures")]
        [XmlArrayItem("Signature")]
        public virtual SignatureDTO[] Signatures
        {
            get
            {
                return this.signatures;
            }
            set
            {
                this.signatures = value;
            }
        }
        
        public bool HasSignatures
        {
            get
            {
                // True for any non-empty array, since the predicate accepts every entry, including
                // null entries; an empty or null array gives false.
                return ((this.signatures != null) 
                            && (0 < this.signatures.Where<SignatureDTO>(signature => true).Count<SignatureDTO>()));
            }
        }
        
        public bool IsPrefixed
        {
            get
            {
                // Null and empty prefixes both count as not prefixed.
                return !String.IsNullOrEmpty(this.prefix);
            }
        }
        
        [ResolveAttribute(DefineToken="prefix")]
        public string Prefix
        {
            get
            {
                return this.prefix;
            }
            set
            {
                this.prefix = value;
            }
        }
        
        [ResolveAttribute(DefineToken="field")]
        public string FieldName
        {
            get
            {
                return this.fieldName;
            }
            set
            {
                this.fieldName = value;
            }
        }
        
        [ResolveAttribute(DefineToken="fieldvalue")]
        public string FieldValue
        {
            get
            {
                return this.fieldValue;
            }
            set
            {
                this.fieldValue = value;
            }
        }

        public virtual bool IsReference
        {
            get
            {
                // True for every item unless a subclass overrides it.
                return true;
            }
        }

        /// <summary>
        /// Empty hook; BlockDTO overrides it to sort its children and calls this first.
        /// </summary>
        public virtual void Setup()
        {
        }

        /// <summary>
        /// Raised by <see cref="SetTag"/> when the object this item stands for changes.
        /// </summary>
        public event EventHandler ElementChanged;

        /// <summary>
        /// The object this item stands for, e.g. a block or port of a layout; never saved.
        /// </summary>
        [XmlIgnore]
        public object Tag { get; set; }

        /// <summary>
        /// Sets <see cref="Tag"/> and tells the listeners, giving the sender.
        /// </summary>
        public void SetTag(object tag, object sender)
        {
            // The tag is stored before the event fires so handlers read the new value; the given
            // sender, not this item, is passed to them.
            this.Tag = tag;
            this.ElementChanged?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// A copy of the item without its tag and listeners.
        /// </summary>
        protected virtual DiagrammingBaseDTO CloneElement()
        {
            // MemberwiseClone is shallow: arrays such as Signatures stay shared unless a subclass
            // replaces them. Clearing ElementChanged keeps the copy from notifying the original's
            // subscribers.
            DiagrammingBaseDTO copy = (DiagrammingBaseDTO)this.MemberwiseClone();
            copy.Tag = null;
            copy.ElementChanged = null;
            return copy;
        }

        /// <summary>
        /// Copies an item with <see cref="CloneElement"/>; null gives null.
        /// </summary>
        protected static T CloneElement<T>(T element) where T : DiagrammingBaseDTO
        {
            // The virtual call picks the element's own override, so a BlockDTO passed as T still
            // gets its deep copy, cast back to T.
            return element == null ? null : (T)element.CloneElement();
        }
        
        public override String ToString()
        {
            // Can be null; Comparer<String>.Default, used by CompareTo, places a null name before
            // any string.
            return this.name;
        }
        
        /// <summary>
        /// Compares by <see cref="Index"/> and <see cref="SubIndex"/>.
        /// </summary>
        public Int32 CompareTo(DiagrammingBaseDTO other)
        {
            // null is greater than any
            if ((other == null))
            {
                // Returning -1 puts this item before a null other when sorting.
                return -1;
            }
            // this is the best, return early
            if (this.Equals(other))
            {
                // Items that this.Equals reports equal get the same position without any index
                // check.
                return 0;
            }
            // Example: A with no Index and SubIndex 3 against B with Index 0 and SubIndex 1: the
            // indices are not both null and both count as 0, so SubIndex decides and A follows B.
            Int32? thisIndex = this.Index;
            Int32? otherIndex = other.Index;
            // if both have null index, result is natural order
            if (((thisIndex == null) 
                        && (otherIndex == null)))
            {
                // Reached only when both lack an Index; the names from ToString are compared with
                // the default culture-sensitive string comparer.
                return Comparer<String>.Default.Compare(ToString(), other.ToString());
            }
            // This branch is taken only when the two indices differ. A null index on either side
            // counts as 0, so a null index (as 0) against 5 gives a negative result.
            if ((thisIndex.GetValueOrDefault() != otherIndex.GetValueOrDefault()))
            {
                // Example: Index 4 against Index 7 gives a negative result, so the first item
                // sorts first.
                return Comparer<int>.Default.Compare(thisIndex.GetValueOrDefault(), otherIndex.GetValueOrDefault());
            }
            // now, to compare subindices
            return Comparer<int>.Default.Compare(this.SubIndex.GetValueOrDefault(), other.SubIndex.GetValueOrDefault());
        }
    }
}
