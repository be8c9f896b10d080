namespace PRIRONOR.CertificatePrintouts
{
	/// <summary>
	/// Resolver for service creation with stateless lifestyle.<para />
	/// </summary>
	public interface IResolverFactory
	{
		/// <summary>
		/// Creates a printout resolver instance. WindsorResolverFactory resolver creation is stateless therefore the instance is required to be released by calling the
		/// <see cref="Release{T}"/> method.
		/// </summary>
		/// <typeparam name="T">The type of component to create.</typeparam>
		/// <returns>
		/// The resolver instance.
		/// </returns>
		T Create<T>();

		/// <summary>
		/// Releases the specified resolver.
		/// </summary>
		void Release<T>(T entity);
	}
}
