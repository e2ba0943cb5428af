using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Miratia.WISCE.MVVM.Bindings
{
    public class MemberPath : IBinding
    {
        #region fields
        Member objectMember, lastMember;
        bool isSubscribed;
        Action callback;
        UpdateMode updateMode;
        BindingBase binding;
        #endregion

        #region constructors
        private MemberPath(object subject, IList<Member> members)
        {
            this.objectMember = new Member(subject);
            this.lastMember = members[members.Count - 1];

            Member lastObject = objectMember;

            foreach (Member member in members)
            {
                lastObject.Child = member;
                lastObject = member;
            }
        }

        public static MemberPath CreatePropertyPath<S, P>(S subject, Expression<Func<S, P>> pathExpr)
        {
            if (subject == null)
                throw new ArallBindingException("Subject argument may not be null.");

            return new MemberPath(subject, CreateMemberChain((MemberExpression)pathExpr.Body));
        }

        public static MemberPath CreateMethodPath<S>(S subject, Expression<Action<S>> pathExpr)
        {
            if (subject == null)
                throw new ArallBindingException("Subject argument may not be null.");

            return new MemberPath(subject, CreateMemberChain((MemberExpression)pathExpr.Body));
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets the object provided in the constructor which serves as the
        /// initial subject of this path.
        /// </summary>
        public object Subject { get { return objectMember.Value; } }

        /// <summary>
        /// Gets the <see cref="Type"/> of data produced by the binding path.
        /// </summary>
        public Type ValueType { get { return lastMember.MemberType; } }

        /// <summary>
        /// Specifies whether this path is subscribed to any events.
        /// </summary>
        public bool IsSubscribed { get { return isSubscribed; } }

        /// <summary>
        /// Gets or sets a delegate to be called upon detecting changes made to
        /// any element of this path.
        /// </summary>
        public Action Callback { get { return callback; } set { callback = value; } }

        /// <summary>
        /// Gets or sets the updating behavior of this path.
        /// </summary>
        public UpdateMode UpdateMode { get { return updateMode; } set { updateMode = value; } }

        /// <summary>
        /// Gets or sets the binding associated with this path.
        /// </summary>
        public BindingBase Binding { get { return binding; } internal set { binding = value; } }
        #endregion

        #region methods
        public object GetValue()
        {
            return lastMember.Value;
        }

        public void SetValue(object value)
        {
            lastMember.Value = value;
        }

        /// <summary>
        /// Gets the last member in this path.
        /// </summary>
        public Member LastMember { get { return lastMember; } }

        /// <summary>
        /// Attaches event handlers to every element of this path.
        /// </summary>
        public void Bind() { objectMember.Subscribe(); isSubscribed = true; }

        /// <summary>
        /// Detaches all event handlers from all elements of this path.
        /// </summary>
        public void Unbind() { objectMember.Unsubscribe(); isSubscribed = false; }

        /// <summary>
        /// Causes the instance holding the last member to notify all observers of a
        /// change for the value of this data path.
        /// </summary>
        public void Update() { if (lastMember.Instance is INotifier)((INotifier)lastMember.Instance).RaisePropertyChanged(lastMember.MemberName); }

        public override string ToString() { return lastMember.ToString(); }
        #endregion



        #region aux
        static List<Member> CreateMemberChain(MemberExpression e)
        {
            List<Member> members = new List<Member>();

            while (e != null)
            {
                members.Insert(0, new Member(e.Member));

                e = e.Expression as MemberExpression;
            }

            return members;
        }
        #endregion
    }
}
