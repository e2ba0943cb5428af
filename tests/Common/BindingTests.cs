using System.Windows.Forms;
using Miratia.WISCE.MVVM;
using Miratia.WISCE.MVVM.Bindings;
using Xunit;
using Binding = Miratia.WISCE.MVVM.Bindings.Binding;

namespace Miratia.WISCE.Tests.Common
{
    public class BindingTests
    {
        class Source : ViewModel
        {
            int level;
            public int Level { get { return level; } set { level = value; NotifyPropertyChanged(() => Level); } }
        }

        static Binding TwoWay(Source source, TextBox box)
        {
            return new Binding()
                .Source(source, s => s.Level)
                .Target(box, t => t.Text)
                .Converter<int, string>(i => i.ToString(), s => int.Parse(s))
                .TwoWay();
        }

        [Fact]
        public void TwoWayBindingMovesAValueBothWaysThroughItsConverter()
        {
            Source source = new Source { Level = 3 };
            TextBox box = new TextBox();
            Binding binding = TwoWay(source, box);
            binding.Bind();
            Assert.Equal("3", box.Text);
            source.Level = 7;
            Assert.Equal("7", box.Text);
            box.Text = "42";
            Assert.Equal(42, source.Level);

            binding.Unbind();
            source.Level = 1;
            Assert.Equal("42", box.Text);
        }

        [Fact]
        public void ABadConversionRaisesBindingErrorAndLeavesTheSource()
        {
            Source source = new Source { Level = 5 };
            TextBox box = new TextBox();
            Binding binding = TwoWay(source, box);
            System.Exception caught = null;
            binding.BindingError += (sender, e) => caught = e.Exception;
            binding.Bind();
            box.Text = "not a number";
            Assert.NotNull(caught);
            Assert.Equal(5, source.Level);
        }
    }
}
