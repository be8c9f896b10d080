namespace Stimulsoft.Report.Components.MathFormula
{
    /// <summary>
    /// The LaTeX pieces that the math formula editors offer in their groups (StiMathFormulaGroupType): those whose pictures
    /// the designers name (a picture's name is its piece as the selection control's GetNameFile writes it), in the order
    /// of the names' lists.
    /// </summary>
    public static class StiMathFormulaHelper
    {
        #region Fields.Static
        public static readonly string[] BasicArray =
        {
            @"\div", @"=", @"\lbrace", @"(", @"\lim_{a \rightarrow b}", @"\minus", @"\neq", @"\overline{ab}", @"\plus",
            @"\quad", @"\rbrace", @")", @"\:", @"\sqrt[n]{ab}", @"\sti{}", @"\sum_a^b", @"\times", @"x_a^b"
        };

        public static readonly string[] AlphabetsArray =
        {
            @"\alpha", @"\beta", @"\chi", @"\delta", @"\eta", @"\gamma", @"\iota", @"\kappa", @"\lambda", @"\mu",
            @"\nu", @"\omega", @"\phi", @"\pi", @"\psi", @"\rho", @"\sigma", @"\tau", @"\theta", @"\upsilon",
            @"\varepsilon", @"\varphi", @"\varpi", @"\varrho", @"\varsigma", @"\vartheta", @"\xi", @"\zeta"
        };

        public static readonly string[] ArrowArray =
        {
            @"\Downarrow", @"\Leftarrow", @"\Leftrightarrow", @"\Lleftarrow", @"\Longleftarrow", @"\Longleftrightarrow",
            @"\Longrightarrow", @"\Rightarrow", @"\Rrightarrow", @"\Uparrow", @"\Updownarrow", @"\circlearrowleft",
            @"\circlearrowright", @"\downarrow", @"\gets", @"\hookleftarrow", @"\hookrightarrow", @"\leftharpoondown",
            @"\leftharpoonup", @"\leftrightarrow", @"\longleftarrow", @"\longleftrightarrow", @"\longmapsto",
            @"\longrightarrow", @"\mapsto", @"\nLeftarrow", @"\nLeftrightarrow", @"\nRightarrow", @"\nearrow",
            @"\nwarrow", @"\rightharpoondown", @"\rightharpoonup", @"\rightleftharpoons", @"\searrow", @"\swarrow",
            @"\to", @"\uparrow", @"\updownarrow"
        };

        public static readonly string[] FunctionArray =
        {
            @"\arg", @"\cos", @"\cosh", @"\cot", @"\coth", @"\csc", @"\deg", @"\dim", @"\exp", @"\hom", @"\ker", @"\lg",
            @"\ln", @"\log", @"\sec", @"\sin", @"\sinh", @"\tan", @"\tanh"
        };

        public static readonly string[] FormulaArray =
        {
            @"E=mc^2", @"\displaystyle\sum\limits_{i=0}^n i^3", @"\frac{1}{k}\log_2 c(f);",
            @"\frac{1+\frac{a}{b}}{1+\frac{1}{1+\frac{1}{a}}}", @"\left(\begin{array}{c}a\\ b\end{array}\right)",
            @"\left(\frac{a^2}{b^3}\right)", @"\left.\frac{a^3}{3}\right|_0^1", @"\sqrt{\frac{n}{n-1} S}",
            @"x^n + y^n = z^n"
        };

        public static readonly string[] OperatorsArray =
        {
            @"\Bumpeq", @"\Cap", @"\Cup", @"\Subset", @"\Supset", @"\Vdash", @"\Vvdash", @"\amalg", @"\approx",
            @"\approxeq", @"\ast", @"\asymp", @"\backepsilon", @"\backsim", @"\backsimeq", @"\barwedge", @"\because",
            @"\between", @"\bigcirc", @"\bigodot", @"\bigoplus", @"\bigotimes", @"\bigtriangledown", @"\bigtriangleup",
            @"\biguplus", @"\blacktriangleleft", @"\blacktriangleright", @"\bowtie", @"\boxdot", @"\boxminus",
            @"\boxplus", @"\boxtimes", @"\bullet", @"\bumpeq", @"\cap", @"\circ", @"\circeq", @"\circledast",
            @"\circledcirc", @"\circleddash", @"\cong", @"\cup", @"\curlyeqprec", @"\curlyeqsucc", @"\curlyvee",
            @"\curlywedge", @"\dagger", @"\dashv", @"\ddagger", @"\diamond", @"\divideontimes", @"\doteq", @"\doteqdot",
            @"\dotplus", @"\doublebarwedge", @"\eqcirc", @"\eqsim", @"\eqslantgtr", @"\eqslantless", @"\equiv",
            @"\fallingdotseq", @"\frown", @"\geq", @"\geqq", @"\geqslant", @"\gg", @"\ggg", @"\gnapprox", @"\gneq",
            @"\gneqq", @"\gnsim", @"\gtrapprox", @"\gtrdot", @"\gtreqless", @"\gtreqqless", @"\gtrless", @"\gtrsim",
            @"\gvertneqq", @"\in", @"\intercal", @"\leftthreetimes", @"\leq", @"\leqq", @"\leqslant", @"\lessapprox",
            @"\lessdot", @"\lesseqgtr", @"\lesseqqgtr", @"\lessgtr", @"\lesssim", @"\ll", @"\lll", @"\lnapprox",
            @"\lneq", @"\lneqq", @"\lnsim", @"\ltimes", @"\lvertneqq", @"\mid", @"\models", @"\mp", @"\nVDash",
            @"\nVdash", @"\ncong", @"\ngeq", @"\ngeqq", @"\ngeqslant", @"\ngtr", @"\ni", @"\nleq", @"\nleqq",
            @"\nleqslant", @"\nless", @"\nmid", @"\notin", @"\nparallel", @"\nprec", @"\npreceq", @"\nshortmid",
            @"\nshortparallel", @"\nsim", @"\nsubseteq", @"\nsubseteqq", @"\nsucc", @"\nsucceq", @"\nsupseteq",
            @"\nsupseteqq", @"\ntriangleleft", @"\ntrianglelefteq", @"\ntriangleright", @"\ntrianglerighteq",
            @"\nvDash", @"\nvdash", @"\odot", @"\ominus", @"\oplus", @"\oslash", @"\otimes", @"\parallel", @"\perp",
            @"\pitchfork", @"\pm", @"\prec", @"\precapprox", @"\preccurlyeq", @"\preceq", @"\precnapprox", @"\precneqq",
            @"\precnsim", @"\precsim", @"\propto", @"\rightthreetimes", @"\risingdotseq", @"\rtimes", @"\setminus",
            @"\shortmid", @"\shortparallel", @"\sim", @"\simeq", @"\smallfrown", @"\smallsmile", @"\smile", @"\sqcap",
            @"\sqcup", @"\sqsubset", @"\sqsubseteq", @"\sqsupset", @"\sqsupseteq", @"\star", @"\subset", @"\subseteq",
            @"\subseteqq", @"\subsetneq", @"\subsetneqq", @"\succ", @"\succapprox", @"\succcurlyeq", @"\succeq",
            @"\succnapprox", @"\succneqq", @"\succnsim", @"\succsim", @"\supset", @"\supseteq", @"\supseteqq",
            @"\supsetneq", @"\supsetneqq", @"\therefore", @"\thickapprox", @"\thicksim", @"\triangleleft",
            @"\trianglelefteq", @"\triangleq", @"\triangleright", @"\trianglerighteq", @"\uplus", @"\vDash",
            @"\varpropto", @"\varsubsetneq", @"\varsubsetneqq", @"\varsupsetneq", @"\varsupsetneqq", @"\vartriangle",
            @"\vartriangleleft", @"\vartriangleright", @"\vdash", @"\vee", @"\veebar", @"\wedge", @"\wr"
        };

        public static readonly string[] MathArray =
        {
            @"a^{b}", @"a_{b}", @"\bigcap", @"\bigcap_a^b", @"\bigcup", @"\bigcup_a^b", @"\coprod", @"\coprod_a^b",
            @"\frac{ab}{cd}", @"\int", @"\int_{a}^{b}", @"\lg{ab}", @"\lim_{a \rightarrow b}", @"\log_{a}{b}", @"\oint",
            @"\oint_a^b", @"\overline{ab}", @"\prod", @"\prod_a^b", @"\sqrt[n]{ab}", @"\sqrt{ab}", @"\sum", @"\sum_a^b",
            @"\underline{ab}", @"x_a^b"
        };
        #endregion
    }
}
