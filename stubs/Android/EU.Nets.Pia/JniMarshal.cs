// Compile-only stand-in for the _JniMarshal_* delegate types that the binding generator emits alongside the
// Nets PiA binding (compiled into the binding's assembly). Letters after "PP" (jnienv, class/this): L = object
// handle, I = int, Z = bool; after the last '_' the result (V = void).
using System;

delegate int _JniMarshal_PP_I(IntPtr jnienv, IntPtr klass);
delegate IntPtr _JniMarshal_PP_L(IntPtr jnienv, IntPtr klass);
delegate bool _JniMarshal_PP_Z(IntPtr jnienv, IntPtr klass);
delegate void _JniMarshal_PPL_V(IntPtr jnienv, IntPtr klass, IntPtr p0);
delegate bool _JniMarshal_PPL_Z(IntPtr jnienv, IntPtr klass, IntPtr p0);
delegate void _JniMarshal_PPLL_V(IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1);
delegate void _JniMarshal_PPLIII_V(IntPtr jnienv, IntPtr klass, IntPtr p0, int p1, int p2, int p3);
delegate IntPtr _JniMarshal_PPLIILII_L(IntPtr jnienv, IntPtr klass, IntPtr p0, int p1, int p2, IntPtr p3, int p4, int p5);
