using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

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
                lastObject.Next = member;
                lastObject = member;
            }
            objectMember.SetSubject(subject);
        }

        /// <summary>
        /// Creates a path from a subject and a dotted path of property names; the last name
        /// may also name a method.
        /// </summary>
        public static MemberPath Create(object subject, string path)
        {
            if (subject == null)
                throw new ArallBindingException("Subject argument may not be null.");

            List<Member> members = new List<Member>();
            Type type = subject.GetType();
            foreach (string name in path.Split('.'))
            {
                PropertyInfo property = type.GetProperty(name);
                members.Add(property != null ? new Member(property) : new Member(type.GetMethod(name)));
                type = members[members.Count - 1].ValueType;
            }
            return new MemberPath(subject, members);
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

            MethodCallExpression call = pathExpr.Body as MethodCallExpression;
            if (call == null)
                return new MemberPath(subject, CreateMemberChain((MemberExpression)pathExpr.Body));

            List<Member> members = CreateMemberChain(call.Object as MemberExpression);
            members.Add(new Member(call.Method));
            return new MemberPath(subject, members);
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets the object provided in the constructor which serves as the
        /// initial subject of this path.
        /// </summary>
        public object Subject { get { return objectMember.GetValue(); } }

        /// <summary>
        /// Gets the <see cref="Type"/> of data produced by the binding path.
        /// </summary>
        public Type ValueType { get { return lastMember.ValueType; } }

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
            return lastMember.GetValue();
        }

        public void SetValue(object value)
        {
            lastMember.SetValue(value);
        }

        /// <summary>
        /// Gets the last member in this path.
        /// </summary>
        public Member LastMember { get { return lastMember; } }

        /// <summary>
        /// Attaches event handlers to every element of this path.
        /// </summary>
        public void Bind()
        {
            for (Member member = objectMember.Next; member != null; member = member.Next)
                member.Subscribe(OnChanged, updateMode);
            isSubscribed = true;
        }

        /// <summary>
        /// Detaches all event handlers from all elements of this path.
        /// </summary>
        public void Unbind()
        {
            for (Member member = objectMember.Next; member != null; member = member.Next)
                member.Unsubscribe();
            isSubscribed = false;
        }

        /// <summary>
        /// Hands each member its current subject again, so the path follows the objects along it.
        /// </summary>
        public void Refresh()
        {
            objectMember.SetSubject(objectMember.GetValue());
        }

        /// <summary>
        /// Hands each member its current subject again, then calls the callback.
        /// </summary>
        void OnChanged()
        {
            Refresh();
            if (callback != null)
                callback();
        }

        /// <summary>
        /// Causes the instance holding the last member to notify all observers of a
        /// change for the value of this data path.
        /// </summary>
        public void Update() { if (lastMember.Subject is INotifier)((INotifier)lastMember.Subject).RaisePropertyChanged(lastMember.Name); }

        public override string ToString() { return lastMember.ToString(); }
        #endregion



        #region aux
        static List<Member> CreateMemberChain(MemberExpression e)
        {
            List<Member> members = new List<Member>();

            while (e != null)
            {
                members.Insert(0, new Member((PropertyInfo)e.Member));

                e = e.Expression as MemberExpression;
            }

            return members;
        }
        #endregion
    }
}
