/// <summary>
/// Describes an element as a native method, reporting kind 4 and building its display and qualified
/// names from the base display name plus string-table text.
/// </summary>
internal sealed class NativeMethodDescriptor: DescriptorBase {

    public NativeMethodDescriptor(Element element): base(element) {
    }

    public override int Kind {
        get {
            return 4;
        }
    }

    public override string DisplayName {
        get {
            return string.Concat(base.DisplayName, StringTable.tne(112491));
        }
    }

    public override string QualifiedName {
        get {
            // Starts from base.DisplayName rather than this.DisplayName, so the suffix that
            // DisplayName adds does not appear in the qualified name.
            return string.Concat(base.DisplayName, StringTable.tne(112493), ((Element)this).ygj.yga);
        }
    }
}
