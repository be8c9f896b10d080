namespace Stimulsoft.Report.Components.MathFormula
{
    /// <summary>
    /// The LaTeX pieces that the math formula editors offer in their groups (StiMathFormulaGroupType), each a piece that
    /// the math formula's typesetter (StiMathFormulaLayout) draws.
    /// </summary>
    public static class StiMathFormulaHelper
    {
        #region Fields.Static
        public static readonly string[] BasicArray =
        {
            @"x^{2}", @"x_{i}", @"x_{i}^{2}", @"\frac{a}{b}", @"\sqrt{x}", @"\sqrt[n]{x}", @"\left( x \right)",
            @"\left[ x \right]", @"\left\{ x \right\}", @"\left| x \right|", @"\overline{x}", @"\hat{x}", @"\vec{x}",
            @"\dot{x}", @"\tilde{x}", @"\text{abc}", @"\:", @"\quad", @"=", @"(", @")"
        };

        public static readonly string[] AlphabetsArray =
        {
            @"\alpha", @"\beta", @"\gamma", @"\delta", @"\epsilon", @"\varepsilon", @"\zeta", @"\eta", @"\theta", @"\vartheta",
            @"\iota", @"\kappa", @"\lambda", @"\mu", @"\nu", @"\xi", @"\pi", @"\varpi", @"\rho", @"\varrho", @"\sigma",
            @"\varsigma", @"\tau", @"\upsilon", @"\phi", @"\varphi", @"\chi", @"\psi", @"\omega", @"\Gamma", @"\Delta",
            @"\Theta", @"\Lambda", @"\Xi", @"\Pi", @"\Sigma", @"\Upsilon", @"\Phi", @"\Psi", @"\Omega"
        };

        public static readonly string[] ArrowArray =
        {
            @"\rightarrow", @"\leftarrow", @"\leftrightarrow", @"\Rightarrow", @"\Leftarrow", @"\Leftrightarrow", @"\uparrow",
            @"\downarrow", @"\updownarrow", @"\Uparrow", @"\Downarrow", @"\mapsto", @"\longrightarrow", @"\longleftarrow",
            @"\longleftrightarrow", @"\Longrightarrow", @"\Longleftarrow", @"\nearrow", @"\searrow", @"\swarrow", @"\nwarrow",
            @"\hookrightarrow", @"\hookleftarrow", @"\rightleftharpoons"
        };

        public static readonly string[] FunctionArray =
        {
            @"\sin", @"\cos", @"\tan", @"\cot", @"\sec", @"\csc", @"\arcsin", @"\arccos", @"\arctan", @"\sinh", @"\cosh",
            @"\tanh", @"\coth", @"\log", @"\ln", @"\lg", @"\exp", @"\lim", @"\max", @"\min", @"\sup", @"\inf", @"\det",
            @"\dim", @"\ker", @"\arg", @"\deg", @"\gcd", @"\Pr"
        };

        public static readonly string[] FormulaArray =
        {
            @"a^{2}+b^{2}=c^{2}", @"x=\frac{-b\pm\sqrt{b^{2}-4ac}}{2a}", @"e^{i\pi}+1=0", @"\sum_{i=1}^{n} i=\frac{n(n+1)}{2}",
            @"\lim_{x\to 0}\frac{\sin x}{x}=1", @"\int_{a}^{b} f(x)\,dx", @"\sin^{2}\alpha+\cos^{2}\alpha=1",
            @"\begin{pmatrix} a & b \\ c & d \end{pmatrix}", @"\left| x \right|=\begin{cases} x & x\geq 0 \\ -x & x<0 \end{cases}"
        };

        public static readonly string[] OperatorsArray =
        {
            @"\sum_{i=1}^{n}", @"\prod_{i=1}^{n}", @"\coprod", @"\int_{a}^{b}", @"\iint", @"\iiint", @"\oint", @"\bigcup",
            @"\bigcap", @"\bigvee", @"\bigwedge", @"\bigoplus", @"\bigotimes", @"\pm", @"\mp", @"\times", @"\div", @"\cdot",
            @"\ast", @"\star", @"\circ", @"\bullet", @"\cup", @"\cap", @"\setminus", @"\wedge", @"\vee", @"\oplus", @"\otimes"
        };

        public static readonly string[] MathArray =
        {
            @"\leq", @"\geq", @"\neq", @"\approx", @"\equiv", @"\sim", @"\simeq", @"\cong", @"\propto", @"\ll", @"\gg", @"\in",
            @"\notin", @"\ni", @"\subset", @"\supset", @"\subseteq", @"\supseteq", @"\perp", @"\parallel", @"\neg", @"\forall",
            @"\exists", @"\nexists", @"\emptyset", @"\infty", @"\partial", @"\nabla", @"\prime", @"\angle", @"\ldots",
            @"\cdots", @"\vdots", @"\ddots", @"\hbar", @"\ell", @"\Re", @"\Im", @"\aleph", @"\degree"
        };
        #endregion
    }
}
