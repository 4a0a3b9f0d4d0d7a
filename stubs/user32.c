/*
 * Stand-in for USER32.DLL (Windows), PostMessage only, for the program under Mono.
 * Like the real one it queues the message for the window and returns: the queue is
 * System.Windows.Forms' internal XplatUI.PostMessage, called through Mono's embedding
 * API, in the caller's application domain; a native thread that has none is attached
 * to the root domain first.
 * Built as libUSER32.DLL.so, a name that Mono probes for "USER32.DLL".
 */
#include <stdint.h>
#include <mono/jit/jit.h>
#include <mono/metadata/appdomain.h>
#include <mono/metadata/threads.h>

int PostMessage(void *hWnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
	static MonoMethod *post;
	void *args[4] = { &hWnd, &msg, &wParam, &lParam };
	MonoDomain *domain = mono_domain_get();
	MonoObject *result;

	mono_thread_attach(domain ? domain : mono_get_root_domain());
	if (!post) {
		MonoImage *forms = mono_image_loaded("System.Windows.Forms");
		MonoClass *xplatui = mono_class_from_name(forms, "System.Windows.Forms", "XplatUI");
		post = mono_class_get_method_from_name(xplatui, "PostMessage", 4);
	}
	result = mono_runtime_invoke(post, NULL, args, NULL);
	return *(MonoBoolean *)mono_object_unbox(result);
}
