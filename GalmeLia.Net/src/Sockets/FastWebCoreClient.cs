using GalmeLia.Net.Sockets.Models;
using System;
using System.Text.Json;
using System.Threading.Tasks;

namespace GalmeLia.Net.Sockets
{
    public abstract class FastWebCoreClient : IDisposable
    {
        private readonly FastWebCoreSocket _socket;
        protected FastWebLogger Logger;

        /// <summary>
        /// Desenvolvedor da lib tem que implementar esse metodo na classe derivada, além do construtor por objeto  
        /// </summary>
        /// <param name="status">status do socket</param>
        protected abstract void SocketStatusEvent(FastWebStatus status);

        /// <summary>
        /// Desenvolvedor da lib tem que implementar esse metodo na classe derivada, além do construtor por objeto  
        /// </summary>
        /// <param name="payload">message</param>
        protected abstract void SocketMessageEvent(ReadOnlySpan<byte> payload);

        protected readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false // System.Text.Json é *case-sensitive* por padrão
        };

        protected FastWebCoreClient(FastWebCoreSocket socket, FastWebOptions options)
        {
            // options is read before socket is checked, so a null options throws here before the
            // socket argument is validated.
            Logger = options.Logger;

            _socket = socket ?? throw new ArgumentNullException(nameof(socket));
            // Handlers are bound before the derived constructor body runs, so an event raised this
            // early reaches overrides whose fields are not yet set.
            _socket.MessageEvent += SocketMessageEvent;
            _socket.StatusEvent += SocketStatusEvent;
        }


        //delegar todos os metodos do websocket
        public async Task<bool> ConnectAsync()
        {
            // The default token means a connect attempt cannot be cancelled from here.
            var connected = await _socket.ConnectAsync(default).ConfigureAwait(false);
            if (connected)
                return true;
            else
                return false;
        }

        public void SendMessage(byte[] payload)
        {
            _socket.SendMessage(payload);
        }

        public async Task TriggerReconnectAsync()
        {
            await _socket.TriggerReconnectAsync().ConfigureAwait(false);
        }

        public virtual void Dispose()
        {
            _socket.Dispose();
        }

        /// <summary>
        /// Only Connected yields true; every other status reports false.
        /// </summary>
        public bool GetStatus() 
        {
            return _socket.Status == FastWebStatus.Connected;
        }

        /// <summary>
        /// Does nothing unless a derived client overrides it.
        /// </summary>
        public virtual void Subscribe(string symbol)
        {
        }

        /// <summary>
        /// Disposes the socket directly, so Dispose overrides in derived clients do not run on
        /// Stop.
        /// </summary>
        public void Stop()
        {
            _socket.Dispose();
        }

    }
}
