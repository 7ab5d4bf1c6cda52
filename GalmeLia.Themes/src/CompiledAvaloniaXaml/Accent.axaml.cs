/*
 * Fills a caller-supplied ResourceDictionary with two theme dictionaries, one keyed by
 * ThemeVariant.Light and one by ThemeVariant.Dark, and both carry the same 106 string keys in the
 * same order. No value is built here. Each key is registered with AddDeferred and points at a
 * static XamlClosure_1 builder: Build_1 to Build_106 for Light and Build_107 to Build_212 for
 * Dark, so a key's Dark builder number is its Light number plus 106. One shared context carries
 * the root object, a parent stack and a name scope. Pushes and pops on that stack are strictly
 * nested, and the name scope is completed last.
 */
using CompiledAvaloniaXaml;
using System;
using System.ComponentModel;
using Avalonia.Controls;
using Avalonia;
using Avalonia.Styling;
using XamlIl = Avalonia.Markup.Xaml.XamlIl;

#pragma warning disable CA1708, CA1707, CS0169
namespace CompiledAvaloniaXaml
{
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    public partial class AccentTheme {
        /// <summary>
        /// Entry point that takes a service provider and the dictionary to fill. It fills obj in
        /// place and returns nothing. The method is static and unsafe because each registration
        /// takes the address of a static builder method as a managed function pointer. It adds to
        /// obj.ThemeDictionaries under the Light and Dark keys, so a second call on the same obj
        /// would attempt to add those two keys again, which the IDictionary Add contract does not
        /// allow.
        /// </summary>
        public static unsafe void PopulateResources(global::System.IServiceProvider sp, Avalonia.Controls.ResourceDictionary obj) {
            // Creates the one context shared by every step below and handed to every deferred
            // factory. The type argument fixes the root type as ResourceDictionary. sp is kept so
            // that builders can still reach the caller's services, and the one-element array is
            // passed in beside it. The avares string is the base location the context reports for
            // this resource.
            var __context = new XamlIlContext.Context<Avalonia.Controls.ResourceDictionary>(sp, new object[]{SharedInstances.Singleton, }, "avares://GalmeLia.Themes/Themes/Accent.axaml");
            // Records the caller's dictionary as the root, so a builder that asks the context for
            // its root object gets obj itself rather than one of the nested theme dictionaries
            // created below. This assignment must come before the first AddDeferred, because every
            // deferred factory receives this same context object.
            __context.RootObject = obj;
            // Both root fields now name obj, so no separate intermediate object sits between the
            // context and the dictionary being filled.
            __context.IntermediateRoot = obj;
            
            // A second name for obj. Later steps use it or the further alias __object, and all
            // three refer to one dictionary instance, so reading ThemeDictionaries through any of
            // them gives the same collection.
            var rootDictionary = obj;
            {
                // Block-local alias used for the push below. It is the same instance as
                // rootDictionary, which is why the later read of rootDictionary.ThemeDictionaries
                // sees the Light entry added through this alias.
                var __object = rootDictionary;
                // Pushes the root as the outermost parent. It stays on the stack through both
                // theme-dictionary blocks and is popped only after the Dark dictionary is
                // attached. As a result, during every AddDeferred the stack holds the root
                // directly beneath whichever theme dictionary is being filled.
                __context.PushParent(__object);
                // Reads the root's theme-variant map before the Light dictionary is built. The
                // Light dictionary is added to this map only after all 106 of its entries are
                // registered and its parent frame is popped.
                var @__avalonia_themedictionaries_0 = __object.ThemeDictionaries;
                // A new, empty dictionary that will become the Light variant. Its Count starts at
                // 0, and the capacity step below relies on that.
                var @__avalonia_constructor_0=new Avalonia.Controls.ResourceDictionary ();
                    {
                        // Local alias for the Light dictionary. Every registration and the push
                        // and pop in this block go through it.
                        var __object0 = @__avalonia_constructor_0;
                        // Pushes the Light dictionary above the root, making it the innermost
                        // parent while its entries are registered. The matching PopParent comes
                        // right after the last entry and before the dictionary is attached to the
                        // root's theme map.
                        __context.PushParent(__object0);
                        // The as-cast cannot yield null here, because __object0 was just
                        // constructed as a ResourceDictionary. The null test therefore always
                        // passes and the capacity step always runs.
                        var __parent0 = __object0 as global::Avalonia.Controls.ResourceDictionary;
                        if (__parent0 != null)
                        {
                            // Reserves room for exactly the number of entries added below. Count
                            // is 0 on the new dictionary, so this requests 0 + 106 = 106 slots,
                            // matching the 106 AddDeferred calls from Accent.Primary through
                            // TreeViewItemSelectedBackground. If entries are added without raising
                            // this number, the only cost is regrowth of the store, not wrong
                            // results.
                            __parent0.EnsureCapacity(__parent0.Count + 106);
                        }
                        ((Avalonia.Controls.IThemeVariantProvider)__object0).Key = Avalonia.Styling.ThemeVariant.Light;
                        // First Light entry. AddDeferred stores only a factory:
                        // DeferredTransformationFactoryV3 wraps the address of
                        // XamlClosure_1.Build_1 (a managed function pointer cast to IntPtr)
                        // together with the shared context. Build_1 runs only when Accent.Primary
                        // is first looked up in this dictionary, and its result then replaces the
                        // factory there, so nothing is built while PopulateResources runs. The Key
                        // set just above marks this dictionary as Light, which matches the key it
                        // is stored under later.
                        __object0.AddDeferred("Accent.Primary", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_1, __context));
                        // Builder numbers climb by one per line in this block. Accent.Pointerover
                        // uses Build_2, and the entry in the same position of the Dark block uses
                        // Build_108, which is 2 + 106.
                        __object0.AddDeferred("Accent.Pointerover", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_2, __context));
                        // The key and its builder are bound only on this line. Editing the key
                        // text leaves it tied to Build_3 here and to Build_109 in the Dark block,
                        // so a rename has to be made in both blocks to keep the pair matched.
                        __object0.AddDeferred("Accent.Active", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_3, __context));
                        // Accent.Disabled is Build_4 here and Build_110 for Dark. The value type
                        // is whatever the builder returns; the dictionary holds it as object, so a
                        // consumer must cast it to the type it expects.
                        __object0.AddDeferred("Accent.Disabled", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_4, __context));
                        // Accent.Light, Accent.LightPointerover and Accent.LightActive take
                        // Build_5 to Build_7. The dot is just a character in a string key, not a
                        // path, so a lookup must use the full dotted text exactly as written.
                        __object0.AddDeferred("Accent.Light", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_5, __context));
                        __object0.AddDeferred("Accent.LightPointerover", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_6, __context));
                        __object0.AddDeferred("Accent.LightActive", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_7, __context));
                        // Accent.Ramp4, Ramp5 and Ramp8 take Build_8 to Build_10. Each key also
                        // exists in the Dark block, so which builder runs depends on the variant
                        // the lookup resolves to. For example, Accent.Ramp4 runs Build_8 under
                        // Light and Build_114 under Dark.
                        __object0.AddDeferred("Accent.Ramp4", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_8, __context));
                        __object0.AddDeferred("Accent.Ramp5", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_9, __context));
                        __object0.AddDeferred("Accent.Ramp8", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_10, __context));
                        // Icon.On (Build_11) and Icon.Good (Build_12) share one flat key space
                        // with every other entry here. Two entries with the same string cannot
                        // coexist in one dictionary, so a new key must not repeat any of the
                        // existing 106.
                        __object0.AddDeferred("Icon.On", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_11, __context));
                        __object0.AddDeferred("Icon.Good", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_12, __context));
                        // The seven SemiColorPrimary keys take Build_13 through Build_19, and
                        // their Dark twins take Build_119 through Build_125. Their suffixes
                        // (Pointerover, Active, Disabled, Light, LightPointerover, LightActive)
                        // follow the same pattern as the Accent keys above, but each key has its
                        // own builder.
                        __object0.AddDeferred("SemiColorPrimary", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_13, __context));
                        __object0.AddDeferred("SemiColorPrimaryPointerover", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_14, __context));
                        __object0.AddDeferred("SemiColorPrimaryActive", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_15, __context));
                        __object0.AddDeferred("SemiColorPrimaryDisabled", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_16, __context));
                        __object0.AddDeferred("SemiColorPrimaryLight", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_17, __context));
                        __object0.AddDeferred("SemiColorPrimaryLightPointerover", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_18, __context));
                        __object0.AddDeferred("SemiColorPrimaryLightActive", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_19, __context));
                        // SemiBlue4, SemiBlue5 and SemiBlue8 take Build_20 to Build_22, which
                        // gives Build_126 to Build_128 for Dark. The numerals match those in the
                        // Accent.Ramp keys, but these are separate entries with their own
                        // builders, not references to Build_8 to Build_10.
                        __object0.AddDeferred("SemiBlue4", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_20, __context));
                        __object0.AddDeferred("SemiBlue5", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_21, __context));
                        __object0.AddDeferred("SemiBlue8", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_22, __context));
                        // From AdornerLayerBorderBrush (Build_23) through
                        // TreeViewItemSelectedBackground (Build_106), keys are grouped by
                        // control-name prefix. Order has no effect on lookup, since entries are
                        // found by key. Keeping both blocks in the same order is what keeps each
                        // Dark builder exactly 106 above its Light partner.
                        __object0.AddDeferred("AdornerLayerBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_23, __context));
                        // ButtonDefaultPrimaryForeground takes Build_24, and the two
                        // ButtonInputInner keys after it take Build_25 and Build_26. These map to
                        // Build_130 to Build_132 in the Dark block.
                        __object0.AddDeferred("ButtonDefaultPrimaryForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_24, __context));
                        __object0.AddDeferred("ButtonInputInnerPointeroverForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_25, __context));
                        __object0.AddDeferred("ButtonInputInnerPressedForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_26, __context));
                        // Six ButtonSolidPrimary keys, Build_27 to Build_32, form background and
                        // border pairs for the resting, pointer-over and pressed states. A style
                        // that looks up one member of a pair normally needs its partner as well,
                        // so add or remove them together.
                        __object0.AddDeferred("ButtonSolidPrimaryBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_27, __context));
                        __object0.AddDeferred("ButtonSolidPrimaryBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_28, __context));
                        __object0.AddDeferred("ButtonSolidPrimaryPointeroverBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_29, __context));
                        __object0.AddDeferred("ButtonSolidPrimaryPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_30, __context));
                        __object0.AddDeferred("ButtonSolidPrimaryPressedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_31, __context));
                        __object0.AddDeferred("ButtonSolidPrimaryPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_32, __context));
                        // Five Calendar keys take Build_33 to Build_37. Two are border keys for
                        // the date picker and three are for calendar item buttons. In the Dark
                        // block the same five take Build_139 to Build_143.
                        __object0.AddDeferred("CalendarDatePickerBorderedPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_33, __context));
                        __object0.AddDeferred("CalendarDatePickerFocusBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_34, __context));
                        __object0.AddDeferred("CalendarItemCalendarButtonSelectedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_35, __context));
                        __object0.AddDeferred("CalendarItemCalendarDayButtonSelectedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_36, __context));
                        __object0.AddDeferred("CalendarItemCalendarDayButtonTodayForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_37, __context));
                        // Five CheckBoxCard keys, Build_38 to Build_42, are written with Checked.
                        // The RadioButtonCard keys further down are written with Check. Keys
                        // compare by exact text, so each family has to be looked up with its own
                        // spelling.
                        __object0.AddDeferred("CheckBoxCardCheckedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_38, __context));
                        __object0.AddDeferred("CheckBoxCardCheckedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_39, __context));
                        __object0.AddDeferred("CheckBoxCardCheckedDisabledBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_40, __context));
                        __object0.AddDeferred("CheckBoxCardCheckedPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_41, __context));
                        __object0.AddDeferred("CheckBoxCardCheckedPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_42, __context));
                        // Eight CheckBoxChecked keys, Build_43 to Build_50, form background and
                        // border pairs for the default, disabled, pointer-over and pressed states.
                        // Counting them confirms the sequence: 42 + 8 = 50.
                        __object0.AddDeferred("CheckBoxCheckedDefaultBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_43, __context));
                        __object0.AddDeferred("CheckBoxCheckedDefaultBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_44, __context));
                        __object0.AddDeferred("CheckBoxCheckedDisabledBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_45, __context));
                        __object0.AddDeferred("CheckBoxCheckedDisabledBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_46, __context));
                        __object0.AddDeferred("CheckBoxCheckedPointeroverBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_47, __context));
                        __object0.AddDeferred("CheckBoxCheckedPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_48, __context));
                        __object0.AddDeferred("CheckBoxCheckedPressedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_49, __context));
                        __object0.AddDeferred("CheckBoxCheckedPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_50, __context));
                        // CheckBoxPointeroverBorderBrush (Build_51) and CheckBoxPressedBorderBrush
                        // (Build_52) do not include Checked in their keys. They are separate
                        // entries from the checked-state pairs just above.
                        __object0.AddDeferred("CheckBoxPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_51, __context));
                        __object0.AddDeferred("CheckBoxPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_52, __context));
                        // Seven ComboBox keys take Build_53 to Build_59. Two are for selected
                        // items and five are for selector borders. Their Dark twins are Build_159
                        // to Build_165.
                        __object0.AddDeferred("ComboBoxItemSelectedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_53, __context));
                        __object0.AddDeferred("ComboBoxItemSelectedPointeroverBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_54, __context));
                        __object0.AddDeferred("ComboBoxSelectorBorderedFocusBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_55, __context));
                        __object0.AddDeferred("ComboBoxSelectorBorderedPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_56, __context));
                        __object0.AddDeferred("ComboBoxSelectorBorderedPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_57, __context));
                        __object0.AddDeferred("ComboBoxSelectorFocusBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_58, __context));
                        __object0.AddDeferred("ComboBoxSelectorPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_59, __context));
                        // Five CommandBarToggleButton keys for the checked state take Build_60 to
                        // Build_64. They mix background and foreground entries, including one for
                        // the disabled foreground.
                        __object0.AddDeferred("CommandBarToggleButtonCheckedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_60, __context));
                        __object0.AddDeferred("CommandBarToggleButtonCheckedDisabledForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_61, __context));
                        __object0.AddDeferred("CommandBarToggleButtonCheckedForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_62, __context));
                        __object0.AddDeferred("CommandBarToggleButtonCheckedPointeroverBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_63, __context));
                        __object0.AddDeferred("CommandBarToggleButtonCheckedPressedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_64, __context));
                        // GridSplitterPreviewBackground stands alone at Build_65. In the Dark
                        // block it takes Build_171.
                        __object0.AddDeferred("GridSplitterPreviewBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_65, __context));
                        // Four LabelTag keys take Build_66 to Build_69. They cover ghost, light
                        // and solid variants, and each name includes Blue as part of the key text.
                        __object0.AddDeferred("LabelTagGhostBlueBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_66, __context));
                        __object0.AddDeferred("LabelTagGhostBlueForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_67, __context));
                        __object0.AddDeferred("LabelTagLightBlueForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_68, __context));
                        __object0.AddDeferred("LabelTagSolidBlueBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_69, __context));
                        // ListBoxItem selected and selected-pointer-over backgrounds take Build_70
                        // and Build_71.
                        __object0.AddDeferred("ListBoxItemSelectedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_70, __context));
                        __object0.AddDeferred("ListBoxItemSelectedPointeroverBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_71, __context));
                        // ProgressBarIndicatorBrush (Build_72) and ProgressBarPrimaryForeground
                        // (Build_73) are two independent entries. Each has its own builder, so
                        // changing one does not change the other.
                        __object0.AddDeferred("ProgressBarIndicatorBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_72, __context));
                        __object0.AddDeferred("ProgressBarPrimaryForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_73, __context));
                        // The RadioButton group is the largest, with fifteen keys from Build_74 to
                        // Build_88. In the Dark block they run from Build_180 to Build_194, which
                        // is again an offset of 106.
                        __object0.AddDeferred("RadioButtonButtonCheckedForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_74, __context));
                        // The three RadioButtonCardCheck border keys use Check, while
                        // RadioButtonCardCheckedBackground three lines below uses Checked. Each
                        // spelling is a distinct key, so lookups have to match the text here
                        // exactly.
                        __object0.AddDeferred("RadioButtonCardCheckDefaultBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_75, __context));
                        __object0.AddDeferred("RadioButtonCardCheckPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_76, __context));
                        __object0.AddDeferred("RadioButtonCardCheckPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_77, __context));
                        __object0.AddDeferred("RadioButtonCardCheckedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_78, __context));
                        // Eight RadioButtonCheckIcon keys, Build_79 to Build_86, form background
                        // and border pairs for the default, disabled, pointer-over and pressed
                        // states. The two RadioButtonUncheckIcon keys that follow, Build_87 and
                        // Build_88, cover only borders.
                        __object0.AddDeferred("RadioButtonCheckIconDefaultBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_79, __context));
                        __object0.AddDeferred("RadioButtonCheckIconDefaultBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_80, __context));
                        __object0.AddDeferred("RadioButtonCheckIconDisabledBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_81, __context));
                        __object0.AddDeferred("RadioButtonCheckIconDisabledBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_82, __context));
                        __object0.AddDeferred("RadioButtonCheckIconPointeroverBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_83, __context));
                        __object0.AddDeferred("RadioButtonCheckIconPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_84, __context));
                        __object0.AddDeferred("RadioButtonCheckIconPressedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_85, __context));
                        __object0.AddDeferred("RadioButtonCheckIconPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_86, __context));
                        __object0.AddDeferred("RadioButtonUncheckIconPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_87, __context));
                        __object0.AddDeferred("RadioButtonUncheckIconPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_88, __context));
                        // RefreshVisualizerIconForeground takes Build_89 and Build_195 in the Dark
                        // block.
                        __object0.AddDeferred("RefreshVisualizerIconForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_89, __context));
                        // Four Slider keys take Build_90 to Build_93: three thumb border states
                        // and one track foreground.
                        __object0.AddDeferred("SliderThumbBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_90, __context));
                        __object0.AddDeferred("SliderThumbPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_91, __context));
                        __object0.AddDeferred("SliderThumbPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_92, __context));
                        __object0.AddDeferred("SliderTrackForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_93, __context));
                        // Five TabItem keys take Build_94 to Build_98. They cover button-header,
                        // icon, line-header and line-pipe entries for the selected state.
                        __object0.AddDeferred("TabItemButtonHeaderSelectedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_94, __context));
                        __object0.AddDeferred("TabItemButtonHeaderSelectedForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_95, __context));
                        __object0.AddDeferred("TabItemIconSelectedForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_96, __context));
                        __object0.AddDeferred("TabItemLineHeaderSelectedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_97, __context));
                        __object0.AddDeferred("TabItemLinePipeSelectedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_98, __context));
                        // Three TableViewRow keys take Build_99 to Build_101. The pointer-over key
                        // here is written PointerOver with a capital O, unlike the Pointerover
                        // keys elsewhere. String keys compare exactly, so a lookup must use this
                        // spelling.
                        __object0.AddDeferred("TableViewRowBackgroundSelected", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_99, __context));
                        __object0.AddDeferred("TableViewRowBackgroundSelectedPointerOver", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_100, __context));
                        __object0.AddDeferred("TableViewRowBackgroundSelectedPressed", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_101, __context));
                        // TextBlockMarkBackground takes Build_102, and TextBlockMarkBackground in
                        // the Dark block takes Build_208.
                        __object0.AddDeferred("TextBlockMarkBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_102, __context));
                        // TextBoxBorderedPointeroverBorderBrush and TextBoxFocusBorderBrush take
                        // Build_103 and Build_104.
                        __object0.AddDeferred("TextBoxBorderedPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_103, __context));
                        __object0.AddDeferred("TextBoxFocusBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_104, __context));
                        // ToggleButtonPrimaryIndeterminateBorderBrush takes Build_105.
                        __object0.AddDeferred("ToggleButtonPrimaryIndeterminateBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_105, __context));
                        // Last Light entry, Build_106. This makes 106 registrations, matching the
                        // capacity reserved above and the 106 offset to the Dark builders, where
                        // this key takes Build_212.
                        __object0.AddDeferred("TreeViewItemSelectedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_106, __context));
                        // Pops the Light dictionary, leaving the root on top again. This must
                        // happen before the Dark dictionary is pushed, otherwise the Dark entries
                        // would be registered with Light as their ancestor instead of the root.
                        __context.PopParent();
                        // Attaches the filled Light dictionary to the root's theme map under
                        // ThemeVariant.Light, the same value assigned to its Key before
                        // registration began. The null-forgiving operator only affects nullable
                        // analysis; the value is the dictionary constructed above. From this
                        // point, the root can reach these entries when the Light variant is in
                        // effect.
                        @__avalonia_themedictionaries_0.Add(Avalonia.Styling.ThemeVariant.Light, (Avalonia.Controls.IThemeVariantProvider)(@__avalonia_constructor_0!));
                        
                    }
                // Reads the theme map again, this time through rootDictionary. It is the same
                // collection as @__avalonia_themedictionaries_0, so it already holds the Light
                // entry, and the Dark entry is added alongside it.
                var @__avalonia_themedictionaries_1 = rootDictionary.ThemeDictionaries;
                // A new, empty dictionary for the Dark variant. It is filled the same way as the
                // Light one: capacity first, then the Key, then 106 deferred entries.
                var @__avalonia_constructor_1=new Avalonia.Controls.ResourceDictionary ();
                    {
                        // Local alias for the Dark dictionary, used for its push, its
                        // registrations and its pop.
                        var __object1 = @__avalonia_constructor_1;
                        // Pushes the Dark dictionary above the root. With Light already popped,
                        // the stack during Dark registrations is the root with Dark on top.
                        __context.PushParent(__object1);
                        // As with the Light block, the cast target was just constructed as a
                        // ResourceDictionary, so the null test always passes.
                        var __parent1 = __object1 as global::Avalonia.Controls.ResourceDictionary;
                        if (__parent1 != null)
                        {
                            // Count is 0 here as well, so this reserves 0 + 106 = 106 slots, one
                            // for each Dark entry from Build_107 to Build_212.
                            __parent1.EnsureCapacity(__parent1.Count + 106);
                        }
                        ((Avalonia.Controls.IThemeVariantProvider)__object1).Key = Avalonia.Styling.ThemeVariant.Dark;
                        // First Dark entry. Accent.Primary resolves to Build_1 under Light and to
                        // Build_107 under Dark. Both entries can exist because they sit in
                        // different dictionaries, and the Key set just above, ThemeVariant.Dark,
                        // must match the key used when this dictionary is attached.
                        __object1.AddDeferred("Accent.Primary", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_107, __context));
                        __object1.AddDeferred("Accent.Pointerover", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_108, __context));
                        __object1.AddDeferred("Accent.Active", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_109, __context));
                        __object1.AddDeferred("Accent.Disabled", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_110, __context));
                        // The Accent.Light family takes Build_111 to Build_113 here, matching
                        // Build_5 to Build_7 in the Light block.
                        __object1.AddDeferred("Accent.Light", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_111, __context));
                        __object1.AddDeferred("Accent.LightPointerover", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_112, __context));
                        __object1.AddDeferred("Accent.LightActive", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_113, __context));
                        __object1.AddDeferred("Accent.Ramp4", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_114, __context));
                        __object1.AddDeferred("Accent.Ramp5", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_115, __context));
                        __object1.AddDeferred("Accent.Ramp8", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_116, __context));
                        __object1.AddDeferred("Icon.On", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_117, __context));
                        __object1.AddDeferred("Icon.Good", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_118, __context));
                        // The Dark SemiColorPrimary keys take Build_119 to Build_125. Each builder
                        // is independent of the Accent builders above it, even when the key
                        // suffixes line up.
                        __object1.AddDeferred("SemiColorPrimary", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_119, __context));
                        __object1.AddDeferred("SemiColorPrimaryPointerover", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_120, __context));
                        __object1.AddDeferred("SemiColorPrimaryActive", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_121, __context));
                        __object1.AddDeferred("SemiColorPrimaryDisabled", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_122, __context));
                        __object1.AddDeferred("SemiColorPrimaryLight", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_123, __context));
                        __object1.AddDeferred("SemiColorPrimaryLightPointerover", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_124, __context));
                        __object1.AddDeferred("SemiColorPrimaryLightActive", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_125, __context));
                        __object1.AddDeferred("SemiBlue4", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_126, __context));
                        __object1.AddDeferred("SemiBlue5", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_127, __context));
                        __object1.AddDeferred("SemiBlue8", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_128, __context));
                        // The control-prefixed keys start here with Build_129, which is 23 + 106,
                        // and run through Build_212 in the same order as the Light block.
                        __object1.AddDeferred("AdornerLayerBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_129, __context));
                        __object1.AddDeferred("ButtonDefaultPrimaryForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_130, __context));
                        __object1.AddDeferred("ButtonInputInnerPointeroverForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_131, __context));
                        __object1.AddDeferred("ButtonInputInnerPressedForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_132, __context));
                        __object1.AddDeferred("ButtonSolidPrimaryBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_133, __context));
                        __object1.AddDeferred("ButtonSolidPrimaryBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_134, __context));
                        __object1.AddDeferred("ButtonSolidPrimaryPointeroverBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_135, __context));
                        __object1.AddDeferred("ButtonSolidPrimaryPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_136, __context));
                        __object1.AddDeferred("ButtonSolidPrimaryPressedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_137, __context));
                        __object1.AddDeferred("ButtonSolidPrimaryPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_138, __context));
                        __object1.AddDeferred("CalendarDatePickerBorderedPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_139, __context));
                        __object1.AddDeferred("CalendarDatePickerFocusBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_140, __context));
                        __object1.AddDeferred("CalendarItemCalendarButtonSelectedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_141, __context));
                        __object1.AddDeferred("CalendarItemCalendarDayButtonSelectedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_142, __context));
                        __object1.AddDeferred("CalendarItemCalendarDayButtonTodayForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_143, __context));
                        // The Dark CheckBoxCard keys take Build_144 to Build_148 and keep the
                        // Checked spelling used in the Light block.
                        __object1.AddDeferred("CheckBoxCardCheckedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_144, __context));
                        __object1.AddDeferred("CheckBoxCardCheckedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_145, __context));
                        __object1.AddDeferred("CheckBoxCardCheckedDisabledBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_146, __context));
                        __object1.AddDeferred("CheckBoxCardCheckedPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_147, __context));
                        __object1.AddDeferred("CheckBoxCardCheckedPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_148, __context));
                        __object1.AddDeferred("CheckBoxCheckedDefaultBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_149, __context));
                        __object1.AddDeferred("CheckBoxCheckedDefaultBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_150, __context));
                        __object1.AddDeferred("CheckBoxCheckedDisabledBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_151, __context));
                        __object1.AddDeferred("CheckBoxCheckedDisabledBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_152, __context));
                        __object1.AddDeferred("CheckBoxCheckedPointeroverBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_153, __context));
                        __object1.AddDeferred("CheckBoxCheckedPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_154, __context));
                        __object1.AddDeferred("CheckBoxCheckedPressedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_155, __context));
                        __object1.AddDeferred("CheckBoxCheckedPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_156, __context));
                        __object1.AddDeferred("CheckBoxPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_157, __context));
                        __object1.AddDeferred("CheckBoxPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_158, __context));
                        __object1.AddDeferred("ComboBoxItemSelectedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_159, __context));
                        __object1.AddDeferred("ComboBoxItemSelectedPointeroverBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_160, __context));
                        __object1.AddDeferred("ComboBoxSelectorBorderedFocusBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_161, __context));
                        __object1.AddDeferred("ComboBoxSelectorBorderedPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_162, __context));
                        __object1.AddDeferred("ComboBoxSelectorBorderedPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_163, __context));
                        __object1.AddDeferred("ComboBoxSelectorFocusBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_164, __context));
                        __object1.AddDeferred("ComboBoxSelectorPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_165, __context));
                        __object1.AddDeferred("CommandBarToggleButtonCheckedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_166, __context));
                        __object1.AddDeferred("CommandBarToggleButtonCheckedDisabledForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_167, __context));
                        __object1.AddDeferred("CommandBarToggleButtonCheckedForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_168, __context));
                        __object1.AddDeferred("CommandBarToggleButtonCheckedPointeroverBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_169, __context));
                        __object1.AddDeferred("CommandBarToggleButtonCheckedPressedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_170, __context));
                        __object1.AddDeferred("GridSplitterPreviewBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_171, __context));
                        __object1.AddDeferred("LabelTagGhostBlueBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_172, __context));
                        __object1.AddDeferred("LabelTagGhostBlueForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_173, __context));
                        __object1.AddDeferred("LabelTagLightBlueForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_174, __context));
                        __object1.AddDeferred("LabelTagSolidBlueBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_175, __context));
                        __object1.AddDeferred("ListBoxItemSelectedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_176, __context));
                        __object1.AddDeferred("ListBoxItemSelectedPointeroverBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_177, __context));
                        __object1.AddDeferred("ProgressBarIndicatorBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_178, __context));
                        __object1.AddDeferred("ProgressBarPrimaryForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_179, __context));
                        // The fifteen Dark RadioButton keys take Build_180 to Build_194. As in
                        // Light, the RadioButtonCardCheck and RadioButtonCardChecked spellings are
                        // distinct keys.
                        __object1.AddDeferred("RadioButtonButtonCheckedForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_180, __context));
                        __object1.AddDeferred("RadioButtonCardCheckDefaultBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_181, __context));
                        __object1.AddDeferred("RadioButtonCardCheckPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_182, __context));
                        __object1.AddDeferred("RadioButtonCardCheckPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_183, __context));
                        __object1.AddDeferred("RadioButtonCardCheckedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_184, __context));
                        __object1.AddDeferred("RadioButtonCheckIconDefaultBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_185, __context));
                        __object1.AddDeferred("RadioButtonCheckIconDefaultBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_186, __context));
                        __object1.AddDeferred("RadioButtonCheckIconDisabledBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_187, __context));
                        __object1.AddDeferred("RadioButtonCheckIconDisabledBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_188, __context));
                        __object1.AddDeferred("RadioButtonCheckIconPointeroverBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_189, __context));
                        __object1.AddDeferred("RadioButtonCheckIconPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_190, __context));
                        __object1.AddDeferred("RadioButtonCheckIconPressedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_191, __context));
                        __object1.AddDeferred("RadioButtonCheckIconPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_192, __context));
                        __object1.AddDeferred("RadioButtonUncheckIconPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_193, __context));
                        __object1.AddDeferred("RadioButtonUncheckIconPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_194, __context));
                        __object1.AddDeferred("RefreshVisualizerIconForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_195, __context));
                        __object1.AddDeferred("SliderThumbBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_196, __context));
                        __object1.AddDeferred("SliderThumbPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_197, __context));
                        __object1.AddDeferred("SliderThumbPressedBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_198, __context));
                        __object1.AddDeferred("SliderTrackForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_199, __context));
                        __object1.AddDeferred("TabItemButtonHeaderSelectedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_200, __context));
                        __object1.AddDeferred("TabItemButtonHeaderSelectedForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_201, __context));
                        __object1.AddDeferred("TabItemIconSelectedForeground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_202, __context));
                        __object1.AddDeferred("TabItemLineHeaderSelectedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_203, __context));
                        __object1.AddDeferred("TabItemLinePipeSelectedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_204, __context));
                        // The Dark TableViewRow keys take Build_205 to Build_207, with the same
                        // capital O in PointerOver as in the Light block.
                        __object1.AddDeferred("TableViewRowBackgroundSelected", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_205, __context));
                        __object1.AddDeferred("TableViewRowBackgroundSelectedPointerOver", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_206, __context));
                        __object1.AddDeferred("TableViewRowBackgroundSelectedPressed", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_207, __context));
                        __object1.AddDeferred("TextBlockMarkBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_208, __context));
                        __object1.AddDeferred("TextBoxBorderedPointeroverBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_209, __context));
                        __object1.AddDeferred("TextBoxFocusBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_210, __context));
                        __object1.AddDeferred("ToggleButtonPrimaryIndeterminateBorderBrush", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_211, __context));
                        // Last Dark entry, Build_212. The Dark block's 106 entries end here, 212 -
                        // 106 = 106, so both dictionaries hold the same key set.
                        __object1.AddDeferred("TreeViewItemSelectedBackground", XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<object>((IntPtr)(delegate* managed<IServiceProvider, object>)&XamlClosure_1.Build_212, __context));
                        // Pops the Dark dictionary, leaving only the root on the parent stack.
                        __context.PopParent();
                        // Attaches the Dark dictionary under ThemeVariant.Dark. The root's theme
                        // map now has two entries: Light, added first, and Dark.
                        @__avalonia_themedictionaries_1.Add(Avalonia.Styling.ThemeVariant.Dark, (Avalonia.Controls.IThemeVariantProvider)(@__avalonia_constructor_1!));
                        
                    }
                // Pops the root. This balances the stack: three pushes (root, Light, Dark) are
                // matched by three pops, in reverse order for the nested ones.
                __context.PopParent();
                // rootDictionary is statically a ResourceDictionary. This test checks whether the
                // instance is also a StyledElement, and the name scope is attached only in that
                // case.
                if ((object)rootDictionary is global::Avalonia.StyledElement __styledElement)
                {
                    // Stores the context's name scope on the element as its NameScope attached
                    // value, so name lookups that start from that element search this scope.
                    global::Avalonia.Controls.NameScope.SetNameScope(__styledElement, __context.AvaloniaNameScope);
                }
                // Runs whether or not the branch above ran. A completed scope accepts no further
                // name registrations, so this is done last, after both theme dictionaries are
                // attached.
                __context.AvaloniaNameScope.Complete();
                
            }
        }
        
    }
}
